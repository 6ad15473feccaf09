/*
 * Builds a binary sync request to a destination address, expecting a SyncResponse message back,
 * with the host device type in its payload.
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.SRRF.Enums;

namespace PelbeNo.IO.Ports.SRRF.Commands
{
    public class ServerSyncRequest : SrrfCommand
    {
        public ServerSyncRequest(string destinationAddress, DeviceType hostDeviceType) : base(destinationAddress, SrrfCommandType.SyncRequest, SrrfMessageType.SyncResponse, 600)
        {
            HostDeviceType = hostDeviceType;
        }

        public DeviceType HostDeviceType { get; private set; }

        protected override byte[] GetData()
        {
            // The payload is two bytes: a leading zero, then the device type as a byte, so a
            // device type of 3 gives {0, 3}.
            return new byte[] { 0, (byte)HostDeviceType };
        }
    }
}
