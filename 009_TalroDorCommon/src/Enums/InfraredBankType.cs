namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Random comes first with value 0, so Bank1 through Bank5 have the values 1 to 5.
    /// </summary>
    public enum InfraredBankType
    {
        Random,

        Bank1,

        Bank2,

        Bank3,

        Bank4,

        Bank5,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        SecondaryBankLoggingOn = 6
    }
}
