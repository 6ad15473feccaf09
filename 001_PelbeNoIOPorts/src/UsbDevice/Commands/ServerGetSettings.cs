using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Asks for the whole settings string with a lowercase command.
    /// </summary>
    public class ServerGetSettings : DeviceCommand
    {
        #region Constructors

        /// <summary>
        /// Creates a server request for the full string of the setting to apply to nova
        /// </summary>
        public ServerGetSettings(IFentetroCommunicator communicator)
            : base(UsbDeviceCommandType.ServerSetUsbOperation, communicator)
        {
        }

        protected override string Command
        {
            get
            {
                return "settings \r";
            }
        }

        #endregion
    }
}
