namespace PelbeNo.Windows.Enums
{
    /// <summary>
    /// How clicks and keyboard modifiers select rows.
    /// </summary>
    public enum UserSelectionMode
    {
        MouseAndKeyboardModifiers,
        MouseToggleAndKeyboardModifiers
    }
}
