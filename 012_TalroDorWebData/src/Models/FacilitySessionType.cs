/*
 * Per-facility settings for one bookable kind of session: mode, booking lead time, minimum age,
 * group size, and which options apply (online booking, coupons, groups, pay later, session
 * tickets, members only, difficulty). Display labels come from DisplayResources. The constructor
 * sets a new Id and a default MaxGroupSize of 4. Every other setting starts at its type default,
 * which is false or zero.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class FacilitySessionType
    {
        public FacilitySessionType()
        {
            Id = Guid.NewGuid();
            MaxGroupSize = 4;
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }
        public virtual Facility Facility { get; set; }

        public string Name { get; set; }

        [Display(Name = "MinimumDaysToReserve", ResourceType = typeof(DisplayResources))]
        public int MinimumDaysToReserve { get; set; }

        [Display(Name = "IsOnlineAllowed", ResourceType = typeof(DisplayResources))]
        public bool IsOnlineAllowed { get; set; }

        [Display(Name = "HasOnePersonLimit", ResourceType = typeof(DisplayResources))]
        public bool HasOnePersonLimit { get; set; }

        [Display(Name = "IsCouponAllowed", ResourceType = typeof(DisplayResources))]
        public bool IsCouponAllowed { get; set; }

        /// <summary>
        /// Separate from Name; neither field has a validation attribute.
        /// </summary>
        public string DisplayName { get; set; }

        [Display(Name = "Mode", ResourceType = typeof(DisplayResources))]
        public SessionMode Mode { get; set; }

        [Display(Name = "AllowGroups", ResourceType = typeof(DisplayResources))]
        public bool IsGroupsAllowed { get; set; }

        /// <summary>
        /// Carries no range attribute, so only the default of 4 constrains it.
        /// </summary>
        [Display(Name = "MaxGroupSize", ResourceType = typeof(DisplayResources))]
        public int MaxGroupSize { get; set; }

        /// <summary>
        /// Model validation accepts 0 through int.MaxValue and rejects negative values with the
        /// MinimumAgeRangeErrorMessage resource.
        /// </summary>
        [Display(Name = "MinimumAge", ResourceType = typeof(DisplayResources))]
        [Range(0, int.MaxValue, ErrorMessageResourceName = "MinimumAgeRangeErrorMessage",
            ErrorMessageResourceType = typeof(DisplayResources))]
        public int MinimumAge { get; set; }

        [Display(Name = "AllowPayLater", ResourceType = typeof(DisplayResources))]
        public bool AllowPayLater { get; set; }

        [Display(Name = "AllowSessionTickets", ResourceType = typeof(DisplayResources))]
        public bool AllowSessionTickets { get; set; }

        [Display(Name = "MembersOnly", ResourceType = typeof(DisplayResources))]
        public bool MembersOnly { get; set; }

        public bool DifficultyEnabled { get; set; }
    }
}
