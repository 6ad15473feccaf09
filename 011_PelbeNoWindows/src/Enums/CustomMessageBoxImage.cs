namespace PelbeNo.Windows.Enums
{
    /// <summary>
    /// The icon a CustomMessageBox shows.
    /// </summary>
    public enum CustomMessageBoxImage
    {
        None,
        Error,
        Question,
        Exclamation,
        Asterisk,
        Warning = Exclamation,
        Information = Asterisk
    }
}
