/*
 * Holds one live-load slot for a role: its index and team number, the gun IDs and slave-device
 * shooters offered for it, and a player name built from the index.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Desktop.ViewModels.Helpers {
    public class AvailableLiveLoadIndex {
        public AvailableLiveLoadIndex(Guid roleId, short index, short teamNumber, List<short> availableGunIds, List<SlaveDeviceViewModel> slaveDeviceShooters) {
            RoleId = roleId;
            AvailableGunIds = availableGunIds;
            SlaveDeviceShooters = slaveDeviceShooters;
            Index = index;
            TeamNumber = teamNumber;
            // The name is built once here, so index 3 gives "Live Load 3"; a later change to Index
            // does not update PlayerName.
            PlayerName = $"Live Load {index}";
        }

        public Guid RoleId { get; set; }
        public List<short> AvailableGunIds { get; set; }
        public List<SlaveDeviceViewModel> SlaveDeviceShooters { get; set; }
        public short Index { get; set; }
        public short TeamNumber { get; set; }
        public string PlayerName { get; set; }
    }
}
