/*
 * One company's OAuth token set for a provider, stored as an entity: the key is made at
 * construction, CompanyId links the row to its Company, and tokens and times are plain columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// A company's stored OAuth tokens for one provider; IsExpired is derived, not stored.
    /// </summary>
    public class CompanyOAuthConnection : ICompanyOAuthConnection
    {
        public CompanyOAuthConnection()
        {
            // A new row has its key before it is saved; when Entity Framework loads a row it sets
            // Id from the stored value.
            Id = Guid.NewGuid();
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey("Company")]
        public Guid CompanyId { get; set; }
        public virtual Company Company { get; set; }

        public OAuthProvider Provider { get; set; }
        public string TokenType { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public int RefreshCount { get; set; }
        public DateTime IssuedDateTime { get; set; }
        public DateTime ExpiresDateTime { get; set; }

        /// <summary>
        /// ExpiresDateTime is compared with UtcNow, so it must hold UTC; a token whose expiry
        /// equals the current time already counts as expired.
        /// </summary>
        [NotMapped]
        public bool IsExpired => ExpiresDateTime <= DateTime.UtcNow;
    }
}
