/*
 * Plain holder that gathers equipment groups, shooting gallery devices, equipment and device pairs
 * for the shooting gallery; every property is freely settable.
 */
using System.Collections.Generic;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail;
using TalroDor.Common.Interfaces;


namespace TalroDor.Windows.ViewModels.Interfaces
{
    public class ShootingGalleryTransport
    {
        public IEnumerable<EquipmentGroupTransport> EquipmentGroupTransports { get; set; }
        public IEnumerable<IShootingGalleryDevice> ShootingGalleryDevices { get; set; }
        public IEnumerable<IArmoryDevice> ShootingGalleryEquipment { get; set; }
        public IEnumerable<IShootingGalleryPair> ShootingGalleryPairs { get; set; }
    }
}
