using System.Linq;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write console device Zigbee channel command that is sent to the device
    /// </summary>
    public class ServerWriteConsoleDeviceZigbeeChannel : DeviceCommand
    {
        /// <summary>
        /// Represents the device types that require a space in between Zigbee and Channel
        /// </summary>
        private readonly DeviceType[] _deviceTypes =
        {
            DeviceType.TalTal, DeviceType.IrToy, DeviceType.LaserTag, DeviceType.PocketDodgeball, 
            DeviceType.BladeReady, DeviceType.HeatHunter
        };

        /// <summary>
        /// Instantiates a new server to device write Zigbee channel message with specified communication method,
        /// channel and device type.
        /// </summary>
        /// <param name="communicator">The communication method for writing the Zigbee channel</param>
        /// <param name="channel">The channel to set for the console device</param>
        /// <param name="deviceType">The iTAG device type</param>
        public ServerWriteConsoleDeviceZigbeeChannel(IFentetroCommunicator communicator, string channel, DeviceType deviceType)
            : base(Enums.UsbDeviceCommandType.ServerWriteConsoleDeviceZigbeeChannel, communicator)
        {
            // The channel is converted once here, so Channel holds the decimal text; for example
            // "0C" or "C" becomes "12".
            Channel = HexToTerminalChannel(channel);
            DeviceType = deviceType;
        }

        /// <summary>
        /// Represents the channel to write
        /// </summary>
        public string Channel { get; }

        /// <summary>
        /// Returns the Zigbee channel command.
        /// </summary>
        protected override string Command
        {
            get
            {
                // Only the six listed types use the spaced form; channel "0F" on LaserTag gives
                // "Zigbee Channel 15\r". This list is narrower than the one in the read request.
                return (_deviceTypes.Contains(DeviceType) ? "Zigbee Channel" : "Zigbee_Channel") + " " + Channel + "\r";
            }
        }

        /// <summary>
        /// Represents the DeviceType to determine proper Zigbee write command format
        /// </summary>
        private DeviceType DeviceType { get; }

        /// <summary>
        /// Converts a channel from a Hex value to a terminal displayed decimal value.
        /// </summary>
        /// <param name="channel">The Hex value to convert</param>
        /// <returns>The terminal displayed decimal value </returns>
        private string HexToTerminalChannel(string channel)
        {
            // Matching is exact text: lowercase hex such as "0c" or "c", and anything outside 0C
            // to 17, falls through unchanged. A null channel also falls through and is inserted as
            // empty text.
            switch (channel)
            {
                case "0C":
                case "C":
                    return "12";

                case "0D":
                case "D":
                    return "13";

                case "0E":
                case "E":
                    return "14";

                case "0F":
                case "F":
                    return "15";

                case "10":
                    return "16";

                case "11":
                    return "17";

                case "12":
                    return "18";

                case "13":
                    return "19";

                case "14":
                    return "20";
                 
                case "15":
                    return "21";

                case "16":
                    return "22";

                case "17":
                    return "23";

                default:
                    return channel;
            }
        }
    }
}
