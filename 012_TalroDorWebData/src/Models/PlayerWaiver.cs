/*
 * Records one user's signature on one facility waiver. Its composite key is UserId then
 * FacilityWaiverId, so a user has at most one row per waiver.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class PlayerWaiver
    {
        [Key]
        [Column(Order = 1)]
        [ForeignKey("User")]
        public int UserId { get; set; }

        public virtual User User { get; set; }

        [Key]
        [Column(Order = 2)]
        [ForeignKey("FacilityWaiver")]
        public Guid FacilityWaiverId { get; set; }

        public FacilityWaiver FacilityWaiver { get; set; }

        [DataType(DataType.Date)]
        public DateTime? SignedWaiverDate { get; set; }

        public string SignatureImage { get; set; }

        public string GuardianSignatureImage { get; set; }

        public bool OutOfDate { get; set; }

        /// <summary>
        /// Empty when no signed date is set; otherwise the date in the current culture's short
        /// format.
        /// </summary>
        public string DisplaySignedDate => SignedWaiverDate?.ToShortDateString() ?? string.Empty;
    }
}
