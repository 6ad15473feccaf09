namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the different tender types exposed on a terminal.
    /// </summary>
    public enum PaxTenderType
    {
        /// <summary>
        /// Specifies that all tender types are valid.
        /// </summary>
        All = 0,

        /// <summary>
        /// Specifies a credit tender type.
        /// </summary>
        Credit = 1,

        /// <summary>
        /// Specifies a debit tender type.
        /// </summary>
        Debit = 2,

        /// <summary>
        /// Specifies a check tender type.
        /// </summary>
        Check = 3,

        /// <summary>
        /// Specifies a EBT Foodstamp tender type.
        /// </summary>
        EbtFoodstamp = 4,

        /// <summary>
        /// Specifies a EBT Cash Benefit tender type.
        /// </summary>
        EbtCashBenefit = 5,

        /// <summary>
        /// Specifies a gift tender type.
        /// </summary>
        Gift = 6,

        /// <summary>
        /// Specifies a loyalty tender type.
        /// </summary>
        Loyalty = 7,

        /// <summary>
        /// Specifies a cash tender type.
        /// </summary>
        Cash = 8,

        /// <summary>
        /// Specifies a EBT tender type.
        /// </summary>
        Ebt = 9,
    }
}
