/*
 * Sends "+++" with no carriage return, the same text as ServerCoreGraphicsCommunicationReturn but
 * under a different command type.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastCommunicationReturn : DeviceCommand
    {
        public ServerHeroBlastCommunicationReturn(ISerialPortCommunicator communicator) 
            : base(UsbDeviceCommandType.ServerHeroBlastCommunicationReturn, communicator)
        {
        }

        protected override string Command => "+++";
    }
}
