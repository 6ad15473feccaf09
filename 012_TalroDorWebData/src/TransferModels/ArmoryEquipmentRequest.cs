/*
 * Describes the equipment a client says it holds: groups, each with its devices, keyed by
 * BarracksId and stamped with a last-updated time. It offers lookups across both levels and an
 * emptiness check.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryEquipmentRequest
    {
        public ArmoryEquipmentRequest(IEnumerable<ArmoryEquipmentRequestGroup> armoryEquipmentRequestGroups)
        {
            ArmoryEquipmentRequestGroups = armoryEquipmentRequestGroups;
        }
        
        /// <summary>
        /// Flattens every group's devices lazily, re-enumerating on each read. A group whose device
        /// list is null makes enumeration throw.
        /// </summary>
        public IEnumerable<ArmoryEquipmentRequestDevice> AllArmoryEquipmentRequestDevices
        {
            get { return ArmoryEquipmentRequestGroups.SelectMany(x => x.ArmoryEquipmentRequestDevices); }
        }

        public IEnumerable<ArmoryEquipmentRequestGroup> ArmoryEquipmentRequestGroups { get; private set; }

        public bool ContainsEquipment(Guid id)
        {
            // Searches devices only, not group ids. It walks all groups until the first match.
            return AllArmoryEquipmentRequestDevices.Any(x=>x.BarracksId == id);
        }

        public bool ContainsGroup(Guid id)
        {
            return ArmoryEquipmentRequestGroups.Any(x=>x.BarracksId == id);
        }

        public bool IsEmpty()
        {
            // This is the only member that tolerates null groups; the others throw in that case.
            // Groups that have no devices still count as non-empty.
            return ArmoryEquipmentRequestGroups == null || !ArmoryEquipmentRequestGroups.Any();
        }
    }
}
