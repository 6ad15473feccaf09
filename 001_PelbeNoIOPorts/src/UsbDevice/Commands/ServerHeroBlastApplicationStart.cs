/*
 * Defines two fixed text commands, START and VERIFY. Each ends in a carriage return and matches
 * the keyword that RequestSettingCommand maps for the same command type.
 */
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    public class ServerHeroBlastApplicationStart : DeviceCommand
    {
        #region Constructors

        public ServerHeroBlastApplicationStart(ISerialPortCommunicator communicator) 
            : base(UsbDeviceCommandType.ServerHeroBlastApplicationStart, communicator)
        {
        }

        #endregion

        #region Members

        /// <summary>
        /// The interpolated string has no placeholders, so the text is always "START\r".
        /// </summary>
        protected override string Command => $"START\r";

        #endregion
    }

    public class ServerHeroBlastApplicationVerify : DeviceCommand
    {
        public ServerHeroBlastApplicationVerify(ISerialPortCommunicator communicator) 
            : base(UsbDeviceCommandType.ServerHeroBlastApplicationVerify, communicator)
        {
        }

        protected override string Command => "VERIFY\r";
    }
}
