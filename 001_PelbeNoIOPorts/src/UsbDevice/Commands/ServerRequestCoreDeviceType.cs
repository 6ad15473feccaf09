/*
 * Device command that always sends the fixed text device set followed by a carriage return.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerRequestCoreDeviceType : Commands.DeviceCommand
    {
        public ServerRequestCoreDeviceType(IFentetroCommunicator communicator)
            : base(Enums.UsbDeviceCommandType.ServerRequestCoreDeviceType, communicator)
        {
        }

        protected override string Command
        {
            get { return "device set\r"; }
        }
    }
}
