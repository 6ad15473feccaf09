using TalroDor.Web.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Models An Area that slots may be on
    /// </summary>
    public class FacilityField
    {
        /// <summary>
        /// New fields get a fresh key at construction, so the key is set before the first save.
        /// </summary>
        public FacilityField()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Unique id for this field
        /// </summary>
        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        /// <summary>
        /// FK to Facility
        /// </summary>
        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }

        /// <summary>
        /// Navigation property to the associated facility
        /// </summary>
        public virtual Facility Facility { get; set; }

        /// <summary>
        /// Name for this field
        /// </summary>
        [RequiredLocalized]
        public string Name { get; set; }

        /// <summary>
        /// If true this is Deleted and should be removed from all lists
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
