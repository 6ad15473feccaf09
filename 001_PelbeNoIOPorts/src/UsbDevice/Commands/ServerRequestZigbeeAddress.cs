using System;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to read Zigbee address command that is sent to the device
    /// </summary>
    public class ServerRequestZigbeeAddress : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerRequestZigbeeAddress command with specified communication method and Zigbee High/Low address
        /// </summary>
        /// <param name="communicator">The communication method for retrieving Zigbee address</param>
        /// <param name="requestHighByte">Specifies whether request Zigbee High or Low address</param>
        public ServerRequestZigbeeAddress(IFentetroCommunicator communicator, bool requestHighByte)
            : base(UsbDeviceCommandType.ServerRequestZigbeeAddress, communicator)
        {
            // The flag is settable after construction, and Command reads it on every call, so
            // changing it before sending switches between the ATSH and ATSL text.
            RequestHighByte = requestHighByte;
        }

        #region Properties
        /// <summary>
        /// Represents the indicator of request from the server
        /// </summary>
        public Boolean RequestHighByte { get; set; }

        /// <summary>
        /// The command text for the Zigbee address.
        /// ATSL: Specifies whether General console Zigbee Low address was requested.
        /// ATSH: Specifies whether General console Zigbee High address was requested.
        /// </summary>
        protected override string Command => RequestHighByte ? "ATSH\r" : "ATSL\r";
        #endregion
    }
}
