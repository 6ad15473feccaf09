namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Unknown is minus one, so None is zero and is the default value; later members follow from
    /// zero in order.
    /// </summary>
    public enum TriggerEffectMode
    {
        Unknown = -1,
        None,
        Laser,
        Flashlight,
        Class,
        Shield,
        TwoHand,
    }
}
