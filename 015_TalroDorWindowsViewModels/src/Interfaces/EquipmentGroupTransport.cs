/*
 * Plain holder pairing one armory device group with its devices; both properties are freely
 * settable.
 */
using System.Collections.Generic;
using TalroDor.Windows.ViewModels.Interfaces;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public class EquipmentGroupTransport
    {
        public IArmoryDeviceGroup ArmoryDeviceGroup { get; set; }
        public IEnumerable<IArmoryDevice> ArmoryDevices { get; set; }
    }
}
