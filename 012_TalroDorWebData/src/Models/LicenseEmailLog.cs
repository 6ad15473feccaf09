/*
 * Logs an email sent for a license. Each entry gets a new Guid key and a LastSentDateTime of the
 * current UTC time on construction, and it points at its License through LicenseId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class LicenseEmailLog
    {
        public LicenseEmailLog()
        {
            Id = Guid.NewGuid();
            LastSentDateTime = System.DateTime.UtcNow;
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public License License { get; set; }

        [ForeignKey("License")]
        public Guid LicenseId { get; set; }
        public DateTime LastSentDateTime { get; set; }
    }
}
