/*
 * Maps the webpages_Membership table, with one account record per user keyed by UserId, which is
 * also the foreign key to User. It holds the confirmation token and flag, the stored Password and
 * PasswordSalt, the failure count with the last failure date, and a verification token with its
 * expiry.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    [Table("webpages_Membership")]
    public class WebPagesMembership
    {
        [Key]
        [ForeignKey("User"), DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int UserId { get; set; }

        public virtual User User { get; set; }
        public DateTime? CreateDate { get; set; }
        public string ConfirmationToken { get; set; }
        public bool? IsConfirmed { get; set; }
        public DateTime? LastPasswordFailureDate { get; set; }
        public int PasswordFailuresSinceLastSuccess { get; set; }
        public string Password { get; set; }
        public DateTime? PasswordChangedDate { get; set; }
        public string PasswordSalt { get; set; }
        public string PasswordVerificationToken { get; set; }
        public DateTime? PasswordVerificationTokenExpirationDate { get; set; }
    }
}
