using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// Revenue is recorded in the Transaction table, so Deposits are only informational, while reconciliaion is being mde.
    /// </summary>
    public interface IShift
    {
        #region Public Properties

        /// <summary>
        /// Row key of the shift.
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// FK To FacilityComputer
        /// </summary>
        Guid FacilityComputerId { get; set; }

        /// <summary>
        /// FK to Bank Deposit Table
        /// </summary>
        Guid? BankDepositId { get; set; }

        /// <summary>
        /// FK to ApplicationUsers Table
        /// </summary>
        int StartOwnerId { get; set; }

        /// <summary>
        /// FK to Application Users Table
        /// </summary>
        int? EndOwnerId { get; set; }

        /// <summary>
        /// When the drawer was opened with StartingAmount.
        /// </summary>
        DateTime StartDateTime { get; set; }

        /// <summary>
        /// Null while the shift is still open; set when the shift is closed.
        /// </summary>
        DateTime? EndDateTime { get; set; }

        /// <summary>
        /// Cash in the drawer at open; reconciliation compares it with EndingAmount, sales and safe
        /// drops.
        /// </summary>
        decimal StartingAmount { get; set; }

        /// <summary>
        /// Cash counted at close. It is meaningful only once EndDateTime is set.
        /// </summary>
        decimal EndingAmount { get; set; }
        #endregion
    }
}
