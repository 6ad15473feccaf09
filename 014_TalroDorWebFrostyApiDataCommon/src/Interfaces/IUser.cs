using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// For now, make sure this can pass digestability test, so lets make this simpler
    /// by hiding some of the properties that are rarely used in the Application Layer.
    /// </summary>
    public interface IUser
    {
        #region Public Properties

        /// <summary>
        /// Login name; NormalizedUserName is its normalized form used for lookups.
        /// </summary>
        string UserName { get; set; }

        /// <summary>
        /// NormalizedEmail must be kept in step when this changes.
        /// </summary>
        string Email { get; set; }

        /// <summary>
        /// Card identifier linked to this account.
        /// </summary>
        string CardId { get; set; }

        /// <summary>
        /// My build inserts default value
        /// </summary>
        Guid AlternateIdentifier { get; set; }

        /// <summary>
        /// Null when the user name has never been changed.
        /// </summary>
        DateTime? LastUsernameUpdateDate { get; set; }

        /// <summary>
        /// When true the account cannot be used, separate from LockoutEnd.
        /// </summary>
        bool IsLocked { get; set; }

        /// <summary>
        /// Null when the creation time is unknown.
        /// </summary>
        DateTime? CreateDate { get; set; }

        /// <summary>
        /// Update together with UserName, or lookups by name will miss.
        /// </summary>
        string NormalizedUserName { get; set; }

        /// <summary>
        /// Update together with Email, or lookups by email will miss.
        /// </summary>
        string NormalizedEmail { get; set; }

        /// <summary>
        /// Changes on every save so concurrent edits to the same user are detected.
        /// </summary>
        string ConcurrencyStamp { get; set; }

        /// <summary>
        /// Lockout lasts until this instant; null means no time-based lockout.
        /// </summary>
        DateTimeOffset? LockoutEnd { get; set; }

        #endregion


    }
}
