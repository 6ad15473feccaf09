/*
 * Waiver text a facility uses, with a name, start date, type, adult age, disabled flag and
 * DaysToResign count. The constructor gives a new Id, sets StartDate to today's local date at
 * midnight, and sets AdultAge to 18. The rest start at zero or false.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Common.Attributes;
using TalroDor.Web.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class FacilityWaiver
    {
        public FacilityWaiver()
        {
            Id = Guid.NewGuid();
            StartDate = DateTime.Today;
            AdultAge = 18;
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }
        public virtual Facility Facility { get; set; }

        [Display(Name = "Name", ResourceType = typeof(DisplayResources))]
        public string Name { get; set; }

        [Display(Name = "StartDate", ResourceType = typeof(DisplayResources))]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// The waiver body is required and uses the localized label "Waiver". It is the only
        /// required field here.
        /// </summary>
        [RequiredLocalized, Display(Name = "Waiver", ResourceType = typeof(DisplayResources))]
        public string WaiverBody { get; set; }

        public FacilityWaiverType Type { get; set; }
        public int AdultAge { get; set; }
        public bool Disabled { get; set; }
        public int DaysToResign { get; set; }
    }
}
