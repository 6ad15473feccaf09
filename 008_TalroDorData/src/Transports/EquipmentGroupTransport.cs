/*
 * Pairs one armory device group with its devices as one entry of an EquipmentTransport.
 */
using System.Collections.Generic;

namespace TalroDor.Data.Transports
{
    public class EquipmentGroupTransport
    {
        public ArmoryDeviceGroup ArmoryDeviceGroup { get; set; }
        public IEnumerable<ArmoryDevice> ArmoryDevices { get; set; }
    }
}
