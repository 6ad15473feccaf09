using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Common.Attributes;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Models A Session for any given field.
    /// </summary>
    public class FacilitySession
    {
        /// <summary>
        /// The creation time is recorded in UTC at construction. Rows loaded from the database
        /// overwrite it with the stored value.
        /// </summary>
        public FacilitySession()
        {
            Id = Guid.NewGuid();
            CreateDateTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Primary Key for facility session model.
        /// </summary>
        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        /// <summary>
        /// FK to Owner id
        /// </summary>
        [ForeignKey("Owner")]
        public int? OwnerId { get; set; }
        /// <summary>
        /// Navigation property to the owner user
        /// </summary>
        public virtual User Owner { get; set; }

        /// <summary>
        /// FK to facility field id
        /// </summary>
        [ForeignKey("FacilityField")]
        public Guid FacilityFieldId { get; set; }
        /// <summary>
        /// Navigation property 
        /// </summary>
        public virtual FacilityField FacilityField { get; set; }

        /// <summary>
        /// FK to session type
        /// </summary>
        [ForeignKey("FacilitySessionType")]
        public Guid FacilitySessionTypeId { get; set; }
        /// <summary>
        /// Navigation property 
        /// </summary>
        public virtual FacilitySessionType FacilitySessionType { get; set; }

        /// <summary>
        /// FK to CompanySessionCategory
        /// </summary>
        [ForeignKey( "CompanySessionCategory" ) ]
        public Guid? CompanySessionCategoryId { get; set; }
        /// <summary>
        /// Navigation property 
        /// </summary>
        public virtual CompanySessionCategory CompanySessionCategory { get; set; }

        /// <summary>
        /// FK to Auto Discount
        /// </summary>
        [ForeignKey( "AutoDiscount" )]
        public Guid? AutoDiscountId { get; set; }
        /// <summary>
        /// Navigation property 
        /// </summary>
        public virtual Discount AutoDiscount { get; set; }

        /// <summary>
        /// FK to Discount Owner Id
        /// </summary>
        [ForeignKey("AutoDiscountOwner")]
        public int? AutoDiscountOwnerId { get; set; }
        /// <summary>
        /// Navigation property to Discount User
        /// </summary>
        public virtual User AutoDiscountOwner { get; set; }

        /// <summary>
        /// FK to Membership Discount
        /// </summary>
        [ForeignKey("MembershipDiscount")]
        public Guid? MembershipDiscountId { get; set; }
        /// <summary>
        /// Navigation property to Discount 
        /// </summary>
        public virtual Discount MembershipDiscount { get; set; }

        /// <summary>
        /// Name for this session.
        /// </summary>
        [RequiredLocalized]
        public string Name { get; set; }

        /// <summary>
        /// Cost for this session.
        /// </summary>
        public Decimal Cost { get; set; }

        /// <summary>
        /// Duration in ticks
        /// </summary>
        public long DurationTickCount { get; set; }

        /// <summary>
        /// Derived from the stored tick count and not mapped to its own value. Example:
        /// 36,000,000,000 ticks give 1 hour.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                return new TimeSpan( this.DurationTickCount );
            }
        }

        /// <summary>
        /// Set to UtcNow by the constructor.
        /// </summary>
        public DateTime CreateDateTime { get; set; }

        /// <summary>
        /// Datetime when Session starts. The Date Component should be the first day that the session occurs,
        /// and Time should be the starttime for the session.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// Date the session ends. Null = Never ends
        /// </summary>
        [DataType(DataType.Date)]
        public DateTime? EndDate { get; set; } 

        public virtual ICollection<FacilitySessionChild> FacilitySessionChildren { get; set; }

        [Display(ResourceType = typeof(DisplayResources), Name = "MinimumSlots")]
        public int MinimumSlotCount { get; set; }


        [Display(ResourceType = typeof(DisplayResources), Name = "MaximumSlots")]
        public int MaximumSlotCount { get; set; }

        /// <summary>
        /// FK to Item Id
        /// </summary>
        [ForeignKey("InventoryItem")]
        public Guid InventoryItemId { get; set; }
        /// <summary>
        /// Navigation property to the InventoryItem Base Model.
        /// </summary>
        public virtual InventoryItem InventoryItem { get; set; }

        /// <summary>
        /// Navigation property to FacilitySessionReservation
        /// </summary>
        public virtual ICollection<FacilitySessionReservation> FacilitySessionReservations { get; set; }

        /// <summary>
        /// Navigation property to ReservationCodes
        /// </summary>
        public virtual ICollection<ReservationCode> ReservationCodes { get; set; }

        /// <summary>
        /// If true this is Deleted and should be removed from all lists
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Returns true if this session occurs at the given date and time
        /// </summary>
        /// <param name="sessionDate">Date and time to check</param>
        /// <returns>True if the session occurs then</returns>
        public bool IsValidDate( DateTime sessionDate )
        {
            // Dates before the start are rejected while the start is still in the future.
            // Otherwise anything older than one day before now is rejected, which lets an
            // occurrence from the last 24 hours still match. UtcNow is compared with
            // StartDateTime, so both are assumed to be on the same clock.
            DateTime minDate = ( this.StartDateTime > DateTime.UtcNow ) ? this.StartDateTime : DateTime.UtcNow.AddDays(-1);
            // An occurrence must fall on the start's weekday at the exact start time of day,
            // giving a weekly recurrence. A null EndDate means no upper bound. EndDate is a date,
            // so on the last day a time later than midnight compares greater and is rejected.
            if ((sessionDate.DayOfWeek == this.StartDateTime.DayOfWeek) &&
                (sessionDate.TimeOfDay == this.StartDateTime.TimeOfDay) &&
                (sessionDate <= (this.EndDate ?? DateTime.MaxValue)) &&
                (sessionDate >= minDate) )
            {
                return true;
            }

            return false;
        }
    }
}
