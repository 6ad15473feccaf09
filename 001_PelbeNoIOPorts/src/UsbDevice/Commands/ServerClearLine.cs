/*
 * Command whose whole text is three carriage returns. These are the same characters that
 * RequestSettingCommand produces for ServerClearLine once it adds its own return.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerClearLine : DeviceCommand
    {
        #region Constructors

        public ServerClearLine(ISerialPortCommunicator communicator) 
            : base(UsbDeviceCommandType.ServerClearLine, communicator)
        {
        }

        #endregion

        #region Members

        protected override string Command
        {
            get { return "\r\r\r"; }
        }

        #endregion
    }
}
