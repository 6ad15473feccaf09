/*
 * Chooses the local ID request once, in the constructor. HoverMatch and NovaSkirmish get "ir id"
 * and all other device types get "local_id"; both are followed by a space and a carriage return.
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerGetLocalIdCommand : DeviceCommand
    {
        public ServerGetLocalIdCommand(IFentetroCommunicator communicator, DeviceType deviceType) 
            : base(UsbDeviceCommandType.ServerGetLocalId, communicator)
        {
            Command = deviceType == DeviceType.HoverMatch || deviceType == DeviceType.NovaSkirmish
                ? "ir id \r"
                : "local_id \r";
        }

        protected override string Command { get; }
    }
}
