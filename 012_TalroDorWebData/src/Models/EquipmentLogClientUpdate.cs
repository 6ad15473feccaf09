/*
 * Log entry recording one property change on a device, with which property changed and its old and
 * new values as text.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class EquipmentLogClientUpdate : EquipmentLog
    {
        public ArmoryDevicePropertyChangedFlag PropertyChangedFlag { get; set; }

        public string OldValue { get; set; }

        public string NewValue { get; set; }
    }
}
