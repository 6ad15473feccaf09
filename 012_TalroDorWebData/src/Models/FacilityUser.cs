/*
 * Links one user to one facility, keyed by the pair UserId and FacilityId, so a user can have one
 * row per facility. Each row carries that person's PIN, first and last name, and whether they get
 * the daily usage and daily reservations emails for that facility. IFacilityUser is implemented by
 * exposing the same User navigation typed as IUser.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;

namespace TalroDor.Web.Data.Models
{
    public class FacilityUser : IFacilityUser
    {
        /// <summary>
        /// First part of the composite key. Column Order 1 places it before FacilityId, and Entity
        /// Framework needs that order when a key spans two properties.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [ForeignKey("User")]
        public int UserId { get; set; }

        public virtual User User { get; set; }

        [Key]
        [Column(Order = 2)]
        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }
        public Facility Facility { get; set; }

        [Display(Name = "Pin", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public string Pin { get; set; }

        [Display(Name = "FirstName", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public string FirstName { get; set; }

        [Display(Name = "LastName", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public string LastName { get; set; }
        /// <summary>
        /// Joins the two names with one space, so "Ann" and "Lee" give "Ann Lee". string.Format
        /// renders a null name as empty, so a null LastName gives "Ann ".
        /// </summary>
        public string FirstLastName { get { return string.Format("{0} {1}", FirstName, LastName); } }

        [Display(Name = "DailyUsageEmail", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public bool ReceivesDailyUsageEmail { get; set; }

        [Display(Name = "DailyReservationsEmail", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public bool ReceivesDailyReservationsEmail { get; set; }

        #region IFacilityUser Members
        /// <summary>
        /// Explicit interface member that returns the same User instance, typed as IUser for
        /// callers that work through IFacilityUser.
        /// </summary>
        IUser IFacilityUser.User { get { return User; } }
        #endregion
    }
}
