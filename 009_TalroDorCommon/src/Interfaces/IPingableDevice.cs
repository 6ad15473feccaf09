/*
 * A device reached by Zigbee address. SendStatusRequest asks for its status, and WaitingOnStatus
 * is a settable flag. UpdateVersion takes a synced-status response and, optionally, a list of
 * armory devices.
 */
using System.Collections.Generic;

using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace TalroDor.Common.Interfaces
{
    public interface IPingableDevice
    {
        string CurrentZigbeeAddress { get; }

        DeviceConnectionStatus DeviceConnectionStatus { get; set; }

        bool WaitingOnStatus { get; set; }

        string ZigbeeAddress { get; }

        void SendStatusRequest();

        void UpdateVersion(ClientHostSyncedStatusResponse message, List<IArmoryDevice> armoryDevices = null);

        void SetDeviceConnectionStatus(DeviceConnectionStatus status);
    }
}
