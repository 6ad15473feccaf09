/*
 * Writes the name command. A null character and a carriage return follow the name.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerWriteName : DeviceCommand
    {
        public ServerWriteName(IFentetroCommunicator communicator, string name)
            : base(UsbDeviceCommandType.ServerWriteName, communicator)
        {
            // Spaces become underscores, so My Device is sent as My_Device; a null name stays
            // null.
            Name = name?.Replace(' ', '_');
        }

        public string Name { get; set; }

        protected override string Command
        {
            get { return "name " + Name + "\0\r"; }
        }
    }
}
