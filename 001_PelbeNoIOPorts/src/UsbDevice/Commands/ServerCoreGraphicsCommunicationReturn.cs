/*
 * Sends "+++" with no carriage return after it, unlike most text commands here.
 * ServerHeroBlastCommunicationReturn sends the same text under a different command type.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerCoreGraphicsCommunicationReturn : DeviceCommand
    {
        public ServerCoreGraphicsCommunicationReturn(ISerialPortCommunicator communicator)
            : base(UsbDeviceCommandType.ServerCoreGraphicsCommunicationReturn, communicator)
        {
        }

        protected override string Command
        {
            get
            {
                return "+++";
            }
        }
    }
}
