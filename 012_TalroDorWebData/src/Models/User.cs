/*
 * Identity user with an int key, plus extra card, lock and creation fields and links to companies,
 * facilities and mail logs. It also implements IUser, bridging that interface's offset-based
 * lockout time onto a plain DateTime column. UserImage stores uploaded images for a user along
 * with their approval state.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;
using TalroDor.Web.Common.Attributes;
using TalroDor.Web.Data.Models.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using Resources = PelbeNo.Common.Languages.DisplayResources;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Our custom user class to expand upon user data.
    /// </summary>
    [Table("Users")]
    public class User : IdentityUser<int, UserLogin, UserRole, UserClaim>, IUser
    {
        /// <summary>
        /// Each new user gets a fresh AlternateIdentifier, separate from the int key.
        /// </summary>
        public User()
        {
            AlternateIdentifier = Guid.NewGuid();
        }

        #region IdentityUser<int, UserLogin, UserRole, UserClaim>

        /// <summary>
        /// The user name must be given and be 3 to 100 characters long, with localized messages.
        /// </summary>
        [RequiredLocalized, StringLength(100, MinimumLength = 3, ErrorMessageResourceName = "MinimumStringLengthValidationMessage", ErrorMessageResourceType = typeof(Resources))]
        [Display(Name = "UserName", ResourceType = typeof(Resources))]
        public override string UserName { get; set; }

        #endregion

        #region Added Properties

        public string CardId { get; set; }

        public Guid AlternateIdentifier { get; set; }

        public DateTime? LastUsernameUpdateDate { get; set; }

        [Display(Name = "Locked", ResourceType = typeof(Resources))]
        public bool IsLocked { get; set; }

        public DateTime? CreateDate { get; set; }

        #endregion

        #region Navigation Properties

        // Dbset section. Use ICollection.
        public virtual ICollection<CompanyUser> CompanyUsers { get; set; }
        public virtual ICollection<FacilityUser> FacilityUsers { get; set; }
        public virtual ICollection<MailMessageLog> MailMessageLogs { get; set; }

        #endregion

        #region IUser

        public string NormalizedUserName { get; set; }

        public string NormalizedEmail { get; set; }

        public string ConcurrencyStamp { get; set; }

        /// <summary>
        /// Stored as a plain DateTime. The IUser view below converts it to and from an offset
        /// value.
        /// </summary>
        public DateTime? LockoutEnd { get; set; }

        /// <summary>
        /// The setter keeps only the UTC instant. For example, 10:00+02:00 is stored as 08:00. The
        /// getter uses the implicit DateTime to DateTimeOffset conversion, which reads the value's
        /// Kind.
        /// </summary>
        DateTimeOffset? IUser.LockoutEnd
        {
            get { return LockoutEnd; }
            set { LockoutEnd = value?.UtcDateTime; }
        }

        #endregion
    }

    /// <summary>
    /// Uploaded user image. A new instance gets a fresh Guid and the current UTC upload time. It
    /// starts unapproved unless Approved is set.
    /// </summary>
    public class UserImage
    {
        public UserImage()
        {
            Id = Guid.NewGuid();
            UploadedDateTime = DateTime.UtcNow;
        }

        [Key]
        public Guid Id { get; set; }
        [ForeignKey("User")]
        public int UserId { get; set; }
        public virtual User User { get; set; }
        [RequiredLocalized]
        public string Path { get; set; }
        public ImageType Type { get; set; }
        public bool Approved { get; set; }
        public DateTime UploadedDateTime { get; set; }
    }
}
