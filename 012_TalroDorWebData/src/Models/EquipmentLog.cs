/*
 * Base log entry recording an armory task against one piece of equipment, with a message and the
 * moment it occurred; the two subclasses in this namespace extend it with change and location
 * details.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class EquipmentLog
    {
        public EquipmentLog()
        {
            Id = Guid.NewGuid();
            // Timestamps are stored in UTC and stamped at construction, not at save time.
            OccuredOn = DateTime.UtcNow;
        }

        #region Navigation Properties

        [ForeignKey(nameof(EquipmentLog.Equipment))]
        public Guid EquipmentId { get; set; }
        public virtual Equipment Equipment { get; set; }

        #endregion

        public ArmoryTaskType EquipmentLogType { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public string Message { get; set; }

        public DateTime OccuredOn { get; set; }
    }
}
