/*
 * Entity for a facility's license. It links one Facility, an optional owning User, its history
 * entries, its feature components and its sent-email logs. It also holds request status, notes,
 * initial and renewal cost and length, and a concurrent user limit, with display names resolved
 * through DisplayResources. GetLatestEndDate builds on GetLatestsHistory, so both need the
 * LicenseHistory collection to be loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using TalroDor.Common.Enums;
using TalroDor.Web.Common.Attributes;
using TalroDor.Web.Common.Enums;
using LicenseFeatureGrouping = TalroDor.Common.Enums.LicenseFeatureGrouping;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class License
    {
        public License()
        {
            // Only Id is assigned here; CreatedDateTime and the collections keep their defaults
            // until the caller sets them or the store loads them.
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }
        public virtual Facility Facility { get; set; }

        /// <summary>
        /// OwnerId is nullable, so a license can exist without an owning user.
        /// </summary>
        [ForeignKey("Owner")]
        public int? OwnerId { get; set; }
        public virtual User Owner { get; set; }

        public virtual ICollection<LicenseHistory> LicenseHistory { get; set; }
        public virtual ICollection<LicenseComponent> LicenseComponents { get; set; }

        [Display(Name = "FacilityLicense", ResourceType = typeof(DisplayResources))]
        public LicenseFeatureGrouping FeatureGrouping { get; set; }

        [Display(Name = "Status", ResourceType = typeof(DisplayResources))]
        public LicenseRequestStatus RequestStatus { get; set; }


        [Display(Name = "InternalNotes", ResourceType = typeof(DisplayResources))]
        public string InternalNotes { get; set; }


        [Display(Name = "ResponseNotes", ResourceType = typeof(DisplayResources))]
        public string ResponseNotes { get; set; }


        [Display(Name = "RequestNotes", ResourceType = typeof(DisplayResources))]
        public string RequestNotes { get; set; }


        [Display(Name = "InitalCost", ResourceType = typeof(DisplayResources))]
        public decimal? InitalCost { get; set; }

        [Display(Name = "InitalLength", ResourceType = typeof(DisplayResources))]
        public int? InitalLength { get; set; }

        [Display(Name = "RequestExpiration", ResourceType = typeof(DisplayResources))]
        [DataType(DataType.Date)]
        public DateTime? RequestExpiration { get; set; }


        [Display(Name = "CreatedDateTime", ResourceType = typeof(DisplayResources))]
        public DateTime CreatedDateTime { get; set; }

        [Display(Name = "RenewalCost", ResourceType = typeof(DisplayResources))]
        public decimal? RenewalCost { get; set; }

        [Display(Name = "RenewalLength", ResourceType = typeof(DisplayResources))]
        public int? RenewalLength { get; set; }

        [Display(Name = "AllowRenewal", ResourceType = typeof(DisplayResources))]
        public bool AllowRenewal { get; set; }

        [Display(Name = "ConcurrentUserLimit", ResourceType = typeof(DisplayResources))]
        public int ConcurrentUserLimit { get; set; }
        
        public virtual ICollection<LicenseEmailLog> LicenseEmailLogs { get; set; }

        /// <returns>null if there are no history entries</returns>
        public LicenseHistory GetLatestsHistory()
        {
            // Picks the entry with the newest CreateDate, not the latest EndDate, so an entry
            // created later with an earlier EndDate still wins. OrderByDescending is stable, so
            // among equal CreateDate values the first in collection order is returned.
            return LicenseHistory.OrderByDescending(x => x.CreateDate).FirstOrDefault();
        }

        public DateTime? GetLatestEndDate()
        {
            // The null-conditional gives null instead of throwing when there is no history entry.
            return GetLatestsHistory()?.EndDate;
        }
    }
}
