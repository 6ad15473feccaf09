/*
 * Log entry that ties an equipment event to the FacilityEquipment placement it concerns.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class EquipmentLogLocationUpdate : EquipmentLog
    {
        #region Navigation Properties

        [ForeignKey(nameof(FacilityEquipment))]
        public Guid FacilityEquipmentId { get; set; }
        public virtual FacilityEquipment FacilityEquipment { get; set; }

        #endregion
    }
}
