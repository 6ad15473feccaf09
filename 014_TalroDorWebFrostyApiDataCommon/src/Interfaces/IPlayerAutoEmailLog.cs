using System;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// This is used to track various emails that are sent out to players
    /// that can only be sent once during a certain period per player and type.
    /// </summary>
    public interface IPlayerAutoEmailLog
    {
        #region Public Properties

        /// <summary>
        /// The group type is part of the once-per-period rule: the same player may receive one
        /// email of each type within the period.
        /// </summary>
        CouponGroupType CouponGroupType { get; set; }

        /// <summary>
        /// Player the email went to; combined with CouponGroupType this identifies the log entry
        /// being checked.
        /// </summary>
        int PlayerId { get; set; }

        /// <summary>
        /// Row key only; the duplicate check uses PlayerId and CouponGroupType.
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// Compared against the allowed period to decide whether another email of this type may be
        /// sent.
        /// </summary>
        DateTime LastSendDateTime { get; set; }

        /// <summary>
        /// Copy of what was sent, for reference.
        /// </summary>
        string Message { get; set; }

        #endregion
    }
}
