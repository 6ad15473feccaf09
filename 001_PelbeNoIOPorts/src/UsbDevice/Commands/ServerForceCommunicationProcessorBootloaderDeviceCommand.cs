/*
 * Sends "com_bsl" with a carriage return. RequestSettingCommand maps the same command type to
 * upper-case "COM_BSL", so the two classes send differently cased text for one type.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerForceCommunicationProcessorBootloaderDeviceCommand : DeviceCommand
    {
        public ServerForceCommunicationProcessorBootloaderDeviceCommand(IFentetroCommunicator communicator) 
            : base (UsbDeviceCommandType.ServerForceCommunicationProcessorBootloader, communicator)
        {
        }

        protected override string Command
        {
            get
            {
                return "com_bsl\r";
            }
        }
    }
}
