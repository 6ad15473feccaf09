/*
 * Builds the device registration request for one address, with only its command type.
 */
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerRequestDeviceRegistration : ZigbeeOldCommand
    {
        public ServerRequestDeviceRegistration(string destinationAddress) : base((int)IrTacticalCommandType.ServerRequestDeviceRegistration, destinationAddress)
        {
        }
    }
}
