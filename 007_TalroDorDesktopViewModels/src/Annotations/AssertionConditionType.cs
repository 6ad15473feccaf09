namespace TalroDor.Desktop.ViewModels.Annotations
{
    /// <summary>
    ///   Specify the condition type - whether it's checking for a value to be true or false or null
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>
        ///   Specifies that the method is used to check if the value is True
        /// </summary>
        IS_TRUE = 0,

        /// <summary>
        ///   Specifies that the method is used to check if the value is False
        /// </summary>
        IS_FALSE,

        /// <summary>
        ///   Specifies that the method is used to check if the value is null
        /// </summary>
        IS_NULL,

        /// <summary>
        ///   Specifies that the method is used to check if the value is not null
        /// </summary>
        IS_NOT_NULL
    }
}
