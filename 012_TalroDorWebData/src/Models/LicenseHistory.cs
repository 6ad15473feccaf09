/*
 * One period of a license from StartDate to EndDate, optionally tied to a Transaction. CreateDate
 * is stamped in UTC at construction, and License.GetLatestsHistory sorts on that value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class LicenseHistory
    {
        public LicenseHistory()
        {
            Id = Guid.NewGuid();
            CreateDate = DateTime.UtcNow;
        }

        [Key]
        [ScaffoldColumn(false)]
        [Column(Order = 1)] // primary key
        public Guid Id { get; set; }

        [ForeignKey("License")]
        [Column(Order = 2)]
        public Guid LicenseId { get; set; }

        public virtual License License { get; set; }

        [ForeignKey("Transaction")]
        public Guid? TransactionId { get; set; }
        public virtual Transaction Transaction { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string InternalNotes { get; set; }

        public DateTime CreateDate { get; set; }
    }
}
