/*
 * Base for commands whose payload is the ASCII encoding of their Command text, so subclasses
 * supply only Command. Encoding.ASCII turns any non-ASCII character into '?'.
 */
using System.Text;

using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public abstract class ServerAsciiCommand : DeviceCommand
    {
        #region Constructors

        protected ServerAsciiCommand(UsbDeviceCommandType commandType, ISerialPortCommunicator communicator)
            : base(commandType, communicator)
        {
        }

        #endregion

        #region Methods

        protected override byte[] GetData()
        {
            return Encoding.ASCII.GetBytes(Command);
        }

        #endregion

    }
}
