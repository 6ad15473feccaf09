/*
 * Places one Equipment in a facility and an equipment group, with a facility-local short id and
 * separate deleted and disabled flags.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class FacilityEquipment
    {
        public FacilityEquipment()
        {
            Id = Guid.NewGuid();
        }

        #region Navigation Properties

        public virtual Equipment Equipment { get; set; }

        public virtual EquipmentGroup EquipmentGroup { get; set; }
        /// <summary>
        /// The foreign keys here are named with string literals, while the other models use nameof.
        /// </summary>
        [ForeignKey("EquipmentGroup")]
        public Guid EquipmentGroupId { get; set; }

        [ForeignKey("Equipment")]
        public Guid EquipmentId { get; set; }

        public virtual Facility Facility { get; set; }
        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        /// <summary>
        /// Kept separate from IsDisabled, so a row can be disabled without being deleted, or the
        /// other way round.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// A short (16-bit) number identifying the equipment within the facility, separate from the
        /// Guid key.
        /// </summary>
        public short LocalId { get; set; }

        #endregion

        public bool IsDisabled { get; set; }
    }
}
