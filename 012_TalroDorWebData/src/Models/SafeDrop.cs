/*
 * Records one drop of an amount made during a Shift, with when it was created, the user who made
 * it and the facility computer it was recorded on. It also builds a display line for lists.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class SafeDrop
    {
        /// <summary>
        /// The Guid key is assigned at construction rather than by the store.
        /// </summary>
        public SafeDrop()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id
        {
            get;
            set;
        }

        [ForeignKey("Shift")]
        public Guid ShiftId
        {
            get;
            set;
        }
        public virtual Shift Shift
        {
            get;
            set;
        }

        public DateTime CreatedDateTime
        {
            get;
            set;
        }

        public decimal Amount
        {
            get;
            set;
        }
        [ForeignKey("User")]
        public int UserId
        {
            get;
            set;
        }
        public User User
        {
            get;
            set;
        }

        [ForeignKey("FacilityComputer")]
        public Guid FacilityComputerId
        {
            get;
            set;
        }
        public FacilityComputer FacilityComputer
        {
            get;
            set;
        }

        /// <summary>
        /// Joins the localized Drop label, the creation time converted to local time, and the long
        /// date form. The long date is formatted from the stored value itself, not from the
        /// converted one.
        /// </summary>
        public string DropDisplay => $"{DisplayResources.Drop} {CreatedDateTime.ToLocalTime()} {CreatedDateTime.ToLongDateString()}";
    }
}
