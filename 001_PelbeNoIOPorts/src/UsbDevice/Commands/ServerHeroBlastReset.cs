using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Resets the device into the chosen software state.
    /// </summary>
    public class ServerHeroBlastReset : DeviceCommand
    {
        #region Constructors

        /// <param name="softwareState">The state of the software -- 0 to reset, 1 to enter vendor mode, 2 to enter boot loader mode</param>
        public ServerHeroBlastReset(ISerialPortCommunicator communicator, SoftwareState softwareState) 
            : base(UsbDeviceCommandType.ServerHeroBlastReset, communicator)
        {
            SoftwareState = softwareState;
        }
        #endregion

        #region Members

        public SoftwareState SoftwareState { get; private set; }

        /// <summary>
        /// The state goes out as its integer value.
        /// </summary>
        protected override string Command => "reset {0}\r".FormatWith((int)SoftwareState);

        #endregion
    }
}
