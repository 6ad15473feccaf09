namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the different transaction types exposed on a terminal.
    /// </summary>
    public enum PaxPaymentTransType
    {
        /// <summary>
        /// Specifies an unknown transaction type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Specifies an authorization transaction.
        /// </summary>
        Auth = 1,

        /// <summary>
        /// Specifies a sale transaction.
        /// </summary>
        Sale = 2,

        /// <summary>
        /// Specifies a return transaction.
        /// </summary>
        Return = 3,

        /// <summary>
        /// Specifies a void transaction.
        /// </summary>
        Void = 4,

        /// <summary>
        /// Specifies a post authorization transaction.
        /// </summary>
        PostAuth = 5,

        /// <summary>
        /// Specifies a force authorization transaction.
        /// </summary>
        ForceAuth = 6,

        /// <summary>
        /// Specifies a capture transaction.
        /// </summary>
        Capture = 7,

        /// <summary>
        /// Specifies a repeat sale transaction.
        /// </summary>
        RepeatSale = 8,

        /// <summary>
        /// Specifies a capture all transaction.
        /// </summary>
        CaptureAll = 9,

        /// <summary>
        /// Specifies a adjust transaction.
        /// </summary>
        Adjust = 10,

        /// <summary>
        /// Specifies a inquiry transaction.
        /// </summary>
        Inquiry = 11,

        /// <summary>
        /// Specifies a activate transaction.
        /// </summary>
        Activate = 12,

        /// <summary>
        /// Specifies a deactivate transaction.
        /// </summary>
        Deactive = 13,

        /// <summary>
        /// Specifies a reload transaction.
        /// </summary>
        Reload = 14,

        /// <summary>
        /// Specifies a void sale transaction.
        /// </summary>
        VoidSale = 15,

        /// <summary>
        /// Specifies a void return transaction.
        /// </summary>
        VoidReturn = 16,

        /// <summary>
        /// Specifies a void auth transaction.
        /// </summary>
        VoidAuth = 17,

        /// <summary>
        /// Specifies a tokenize transaction.
        /// </summary>
        Tokenize = 38,
    }
}
