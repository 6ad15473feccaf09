/*
 * Carries a facility's device groups with their devices for GetEquipmentTransport and
 * SaveArmoryDeviceGroupsAndDevices.
 */
using System.Collections.Generic;

namespace TalroDor.Data.Transports
{
    public class EquipmentTransport
    {
        public IEnumerable<EquipmentGroupTransport> EquipmentGroupTransports { get; set; }
    }
}
