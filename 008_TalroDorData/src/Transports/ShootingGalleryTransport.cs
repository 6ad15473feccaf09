/*
 * Bundles equipment groups, gallery devices, ArmoryDevice equipment and pairs as settable
 * sequences so they can be passed around as one object.
 */
using System.Collections.Generic;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data.Transports
{
    public class ShootingGalleryTransport
    {
        public IEnumerable<EquipmentGroupTransport> EquipmentGroupTransports { get; set; }
        public IEnumerable<IShootingGalleryDevice> ShootingGalleryDevices { get; set; }
        public IEnumerable<ArmoryDevice> ShootingGalleryEquipment { get; set; }
        public IEnumerable<IShootingGalleryPair> ShootingGalleryPairs { get; set; }
    }
}
