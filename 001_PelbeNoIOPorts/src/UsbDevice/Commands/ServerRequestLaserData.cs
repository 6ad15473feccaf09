/*
 * Device command with the fixed text laser data followed by a carriage return and no arguments.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestLaserData : Commands.DeviceCommand
    {
        public ServerRequestLaserData(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerRequestLaserData, communicator)
        {
        }

        protected override string Command
        {
            get { return "laser data\r"; }
        }
    }
}
