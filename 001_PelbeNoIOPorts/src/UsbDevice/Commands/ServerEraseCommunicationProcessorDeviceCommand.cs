/*
 * Command whose entire text is the single letter "E", sent with no carriage return, for the
 * ServerEraseCommunicationProcessor command type.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerEraseCommunicationProcessorDeviceCommand : DeviceCommand
    {
        public ServerEraseCommunicationProcessorDeviceCommand(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerEraseCommunicationProcessor, communicator)
        {
        }

        protected override string Command
        {
            get { return "E"; }
        }
    }
}
