namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Kind of parameter a show event takes, with the value ranges given below.
    /// </summary>
    public enum ShowEventParameterType
    {
        /// <summary>
        ///     No parameter
        /// </summary>
        Null,

        /// <summary>
        ///     0->255
        /// </summary>
        Numeric,

        /// <summary>
        ///     0->9
        /// </summary>
        Dropdown,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        NotApplicable = Null
    }
}
