/*
 * Stores one OAuth token set that a company holds with Google or Facebook, including the refresh
 * token, refresh count, and issue and expiry times.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface ICompanyOAuthConnection
    {
        Guid Id { get; set; }
        Guid CompanyId { get; set; }
        OAuthProvider Provider { get; set; }
        string TokenType { get; set; }
        string AccessToken { get; set; }
        string RefreshToken { get; set; }

        int RefreshCount { get; set; }

        DateTime IssuedDateTime { get; set; }
        DateTime ExpiresDateTime { get; set; }
        /// <summary>
        /// Read-only status; callers set ExpiresDateTime rather than this property.
        /// </summary>
        bool IsExpired { get; }
    }
}
