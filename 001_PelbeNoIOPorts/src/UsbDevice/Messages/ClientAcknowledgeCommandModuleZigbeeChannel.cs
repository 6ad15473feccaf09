using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Represents the acknowledgment message received for a command module write Zigbee channel command.
    /// </summary>
    /// <see cref="IO.Ports.UsbDevice.Messages.DeviceMessage" />
    public class ClientAcknowledgeCommandModuleZigbeeChannel : DeviceMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAcknowledgeCommandModuleZigbeeChannel" /> class.
        /// </summary>
        /// <param name="comPort">The com port.</param>
        /// <param name="data">The data.</param>
        public ClientAcknowledgeCommandModuleZigbeeChannel(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientAcknowledgeCommandModuleZigbeeChannel, comPort, data)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the acknowledgment is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if a valid acknowledgment message received; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValidAcknowledgement
        {
            // Matches the channel as hex text from "B" to "17". The substring checks also accept
            // any reply that merely contains one of these letters or digit pairs.
            get { return BufferContainsZigbeeChannel(GetMessage()); }
        }

        /// <summary>
        /// Gets the zigbee channel.
        /// </summary>
        /// <value>
        /// The zigbee channel.
        /// </value>
        public string ZigbeeChannel
        {
            // Returns the whole raw reply and does not extract a channel value from it.
            get { return GetMessage(); }
        }

        private bool BufferContainsZigbeeChannel(string messageBuffer)
        {
            return messageBuffer.Contains("B") || messageBuffer.Contains("C") || messageBuffer.Contains("D")
                   || messageBuffer.Contains("E") || messageBuffer.Contains("F") || messageBuffer.Contains("10")
                   || messageBuffer.Contains("11") || messageBuffer.Contains("12") || messageBuffer.Contains("13")
                   || messageBuffer.Contains("14") || messageBuffer.Contains("15") || messageBuffer.Contains("16")
                   || messageBuffer.Contains("17");
        }
    }
}
