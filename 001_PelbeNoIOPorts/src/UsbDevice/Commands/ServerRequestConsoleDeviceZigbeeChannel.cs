using System.Linq;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a retrieval of Zigbee channel for console devices.
    /// </summary>
    public class ServerRequestConsoleDeviceZigbeeChannel : DeviceCommand
    {
        /// <summary>
        /// The type of device for command selection
        /// </summary>
        private readonly DeviceType _deviceType;

        /// <summary>
        /// Represents the device types that require a space in between Zigbee and Channel
        /// </summary>
        private readonly DeviceType[] _deviceTypes =
        {
            DeviceType.TalTal, DeviceType.IrToy, DeviceType.LaserTag, DeviceType.CalicoCorners,
            DeviceType.PocketDodgeball, DeviceType.BladeReady, DeviceType.XGame, DeviceType.HeatHunter
        };

        /// <summary>
        /// Instantiates an request to retrieve Zigbee channel for console devices with specified type and communicator
        /// </summary>
        /// <param name="communicator">The communication method for retrieving the Zigbee channel</param>
        /// <param name="deviceType">The iTAG device type.</param>
        public ServerRequestConsoleDeviceZigbeeChannel(IFentetroCommunicator communicator, DeviceType deviceType)
            : base(Enums.UsbDeviceCommandType.ServerRequestConsoleDeviceZigbeeChannel, communicator)
        {
            // The command text is chosen when Command is read, not here. This list has eight
            // types, including CalicoCorners and XGame, while the write command's list has only
            // six, so those two types read with "Zigbee Channel" but write with "Zigbee_Channel".
            _deviceType = deviceType;
        }

        /// <summary>
        /// Returns the message parameter for Zigbee channel for retrieving Zigbee channel.
        /// </summary>
        protected override string Command
        {
            get
            {
                // Contains is a linear scan of eight entries on every read. Any type not listed
                // gets the underscore form.
                return _deviceTypes.Contains(_deviceType) ? "Zigbee Channel\r" : "Zigbee_Channel\r";
            }
        }
    }
}
