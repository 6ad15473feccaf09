/*
 * Record of a change fund amount at a facility, owned by a user, with its creation time and a
 * free-text reason. The Guid key is generated in the constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class ChangeFund
    {
        public ChangeFund()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }

        public virtual Facility Facility { get; set; }

        [ForeignKey("Owner")]
        public int OwnerId { get; set; }

        public User Owner { get; set; }

        public decimal Amount { get; set; }

        public DateTime CreatedDateTime { get; set; }

        public String Reason { get; set; }
    }
}
