using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// A single occurrence of a FacilitySession
    /// </summary>
    public class FacilitySessionChild 
    {
        /// <summary>
        /// Each occurrence gets its own key at construction.
        /// </summary>
        public FacilitySessionChild() 
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Unique id for a single instance of a session
        /// </summary>
        [Key]
        [ScaffoldColumn( false )]
        public Guid Id { get; set; }

        /// <summary>
        /// FK to the parent FacilitySession
        /// </summary>
        [ForeignKey( "FacilitySession" )]
        public Guid FacilitySessionId { get; set; }
        /// <summary>
        /// Navigation property to the FacilitySession model
        /// </summary>
        public virtual FacilitySession FacilitySession { get; set; }

        /// <summary>
        /// FK to Session Type
        /// </summary>
        [ForeignKey("FacilitySessionType")]
        public Guid FacilitySessionTypeId { get; set; }
        /// <summary>
        /// Navigation property to the Session Type model
        /// </summary>
        public virtual FacilitySessionType FacilitySessionType { get; set; }

        /// <summary>
        /// FK to CompanySessionCategory
        /// </summary>
        [ForeignKey("CompanySessionCategory")]
        public Guid? CompanySessionCategoryId { get; set; }
        /// <summary>
        /// Navigation property 
        /// </summary>
        public virtual CompanySessionCategory CompanySessionCategory { get; set; }

        /// <summary>
        /// FK to Item Id
        /// </summary>
        [ForeignKey("InventoryItem")]
        public Guid InventoryItemId { get; set; }
        /// <summary>
        /// Navigation property 
        /// </summary>
        public virtual InventoryItem InventoryItem { get; set; }

        /// <summary>
        /// FK to Auto Discount
        /// </summary>
        [ForeignKey("AutoDiscount")]
        public Guid? AutoDiscountId { get; set; }
        /// <summary>
        /// Navigation property to Discount 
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
        public string Name { get; set; }

        /// <summary>
        /// Reservation Date
        /// </summary>
        [DataType( DataType.Date )]
        public DateTime SessionDate { get; set; }

        /// <summary>
        /// How long a teams session should be scheduled for.
        /// </summary>
        public long DurationTickCount { get; set; }

        /// <summary>
        /// returns as timespan
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                return new TimeSpan( DurationTickCount );
            }
        }

        /// <summary>
        /// Cost for this session.
        /// </summary>
        public Decimal Cost { get; set; }

        /// <summary>
        /// Can be null meaning there is no minimum
        /// </summary>
        public int? MinimumSlots { get; set; }

        /// <summary>
        /// Max slots that can be requested for a reservation for the session.
        /// </summary>
        public int? MaximumSlots { get; set; }

        /// <summary>
        /// If true this is Deleted and should be removed from all lists
        /// </summary>
        public bool? IsDeleted { get; set; }
    }
}
