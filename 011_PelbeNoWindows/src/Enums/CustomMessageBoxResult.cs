namespace PelbeNo.Windows.Enums
{
    /// <summary>
    /// The button that closed a message box; None when it was closed another way.
    /// </summary>
    public enum CustomMessageBoxResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Ok = OK
    }
}
