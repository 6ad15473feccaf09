using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// Revenue is recorded in the Transaction table, so Deposits are only informational, while reconciliaion is being mde.
    /// </summary>
    public interface ISafeDrop
    {
        #region Public Properties

        /// <summary>
        /// Row key of the drop.
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// FK to Shift table
        /// </summary>
        Guid ShiftId { get; set; }

        /// <summary>
        /// When the cash was dropped; drops in a shift are ordered by this time.
        /// </summary>
        DateTime CreatedDateTime { get; set; }

        /// <summary>
        /// Cash moved to the safe. It does not change recorded revenue, only the drawer count used
        /// to reconcile the shift.
        /// </summary>
        decimal Amount { get; set; }

        /// <summary>
        /// User that recorded saleposinterface drop. Not necessarily the current Shift's Owner.
        /// </summary>
        int UserId { get; set; }

        /// <summary>
        /// To determine which terminal made this transaction.
        /// </summary>
        Guid FacilityComputerId { get; set; }

        /// <summary>
        /// UI helper
        /// </summary>
        string DropDisplay { get; }

        #endregion
    }
}
