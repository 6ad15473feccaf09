namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the level of severity of an exception.
    /// </summary>
    public enum Severity
    {
        /// <summary>
        /// Specifies that the exception does not need to be handled.
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Specifies that the operation should stop due to a critical exception.
        /// </summary>
        Critical = 1,
    }
}
