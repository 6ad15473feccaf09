namespace PelbeNo.Windows.Enums
{
    /// <summary>
    /// Where an input event came from.
    /// </summary>
    public enum EventOriginationPoint
    {
        Code,
        Mouse,
        Keyboard
    }
}
