/*
 * Entity for a bank deposit. It is keyed by a Guid that the constructor generates, tied by foreign
 * keys to an owning user and a facility, stamped with a creation time and linked to a set of
 * shifts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class BankDeposit
    {
        public BankDeposit()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Owner")]
        public int OwnerId { get; set; }

        public virtual User Owner { get; set; }

        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }

        public virtual Facility Facility { get; set; }

        public DateTime CreatedDateTime { get; set; }

        public virtual ICollection<Shift> Shifts { get; set; }
    }
}
