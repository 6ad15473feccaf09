/*
 * Builds a device registration request with an empty payload. The parameterless constructor uses a
 * fixed default destination address.
 */
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerRequestDeviceRegistration : ZigbeeHailCommand
    {
        public ServerRequestDeviceRegistration() : this("000000000000FFFF")
        {
        }
        public ServerRequestDeviceRegistration(string destinationAddress) : base(HailCommandType.ServerRequestDeviceRegistration, HailPacketFlags.None, destinationAddress)
        {
        }

        protected override byte[] GetHailData()
        {
            // Returns an empty array, not null, so the caller always gets a payload to work with.
            return new byte[0];
        }
    }
}
