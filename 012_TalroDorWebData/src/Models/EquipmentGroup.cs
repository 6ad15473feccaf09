/*
 * Names a group of equipment at one facility, with a group type, team color and last update time,
 * that FacilityEquipment rows point to.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class EquipmentGroup
    {
        /// <summary>
        /// No constructor generates this key, so the caller has to assign it.
        /// </summary>
        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public ArmoryGroupType Type { get; set; }

        public DateTime LastUpdated { get; set; }

        public string Name { get; set; }

        public TeamColor TeamColor { get; set; }

        [ForeignKey(nameof(Facility))]
        public Guid FacilityId { get; set; }
        public virtual Facility Facility { get; set; }
    }
}
