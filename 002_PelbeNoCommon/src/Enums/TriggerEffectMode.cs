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

        // Members the other parts use; numbers after those already given.
        AutoTriggerOnDraw = 6,
        Error = 7,
        Fast = 8,
        Fast2 = 9,
        Heavy = 10,
        KICKBACK_RETENTION = 11,
        Light = 12,
        Mode0 = 13,
        Once = 14,
        PULSE_A = 15,
        Slow = 16,
    }
}
