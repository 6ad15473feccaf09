namespace TalroDor.Mobile.Common.Data.Enum
{
    /// <summary>
    /// All selection options
    /// </summary>
    public enum OptionSelectionType
    {
        FirstWins,

        /// <summary>
        /// Waits for all options to come back as confirmed (all or nothing)
        /// </summary>
        WaitForAll,

        /// <summary>
        /// Confirmation after all options all confirmed (revert back if some fail)
        /// </summary>
        ConfirmAfterAll
    }
}
