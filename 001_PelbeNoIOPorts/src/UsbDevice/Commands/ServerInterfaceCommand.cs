/*
 * Sends INTERFACE, a space, the stored password and a carriage return. A null password
 * concatenates as empty, which leaves only INTERFACE and the space.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerInterfaceCommand : DeviceCommand
    {
        private readonly string _password;

        public ServerInterfaceCommand(IFentetroCommunicator communicator, string password)
            : base(UsbDeviceCommandType.ServerEraseEE, communicator)
        {
            _password = password;
        }

        protected override string Command
        {
            get { return "INTERFACE " + _password + "\r"; }
        }
    }
}
