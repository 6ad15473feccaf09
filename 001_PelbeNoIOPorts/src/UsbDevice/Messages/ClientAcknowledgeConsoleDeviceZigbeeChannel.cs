/*
 * Extracts a console device's Zigbee channel from its reply and stores it as a two-digit hex
 * string. The constructor splits the reply on carriage returns and scans each line. From a
 * "Channel:" line it takes the text after the last colon, and from a "currently " line it takes
 * the last two characters. Decimal channels 12 to 23 are then converted to hex.
 * IsValidAcknowledgement is true only once Channel holds a non-empty value, and it stays null when
 * no line matches.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientAcknowledgeConsoleDeviceZigbeeChannel : DeviceMessage
    {
        public const string StandardZigbeeChannelRequestResponse = "Usage:Set to a number [12 - 23], 12 is default";

        public const string StandardZigbeeChannelRequestResponseHeroblast =
            "Sets the Zigbee channel between [12-23], default 12, currently ";

        public const string StandardZigbeeChannelRequestResponseIrsmg =
            "Sets the Zigbee channel between[12 - 23], default 12, currently";

        public ClientAcknowledgeConsoleDeviceZigbeeChannel(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientAcknowledgeConsoleDeviceZigbeeChannel, comPort, data)
        {
            var lines = GetMessage().Split('\r').ToList();
            foreach (var line in lines)
            {
                // A "Channel:" line ends the scan, so its value wins over any line after it.
                if (line.Contains("Channel:"))
                {
                    var zigbeeChannel = line.Split(':').Last();
                    Channel = TerminalChannelToHex(zigbeeChannel);
                    break;
                }

                // There is no break here, so a later "currently " or "Channel:" line overwrites
                // this value.
                if (line.Contains("currently "))
                {
                    // Expects a two-digit channel at the end of the line, so "... currently 15"
                    // yields "15".
                    var zigbeeChannel = line.Substring(line.Length - 2);
                    Channel = TerminalChannelToHex(zigbeeChannel);
                }
            }
        }

        public override bool IsValidAcknowledgement
        {
            get { return !string.IsNullOrEmpty(Channel); }
        }

        public string Channel { get; }

        private string TerminalChannelToHex(string terminalChannel)
        {
            // Converts decimal text to hex, so "15" becomes "0F" and "23" becomes "17". Any other
            // text is returned unchanged, including values with spaces.
            switch (terminalChannel)
            {
                case "12": return "0C";
                case "13": return "0D";
                case "14": return "0E";
                case "15": return "0F";
                case "16": return "10";
                case "17": return "11";
                case "18": return "12";
                case "19": return "13";
                case "20": return "14";
                case "21": return "15";
                case "22": return "16";
                case "23": return "17";
                default: return terminalChannel;
            }
        }
    }
}
