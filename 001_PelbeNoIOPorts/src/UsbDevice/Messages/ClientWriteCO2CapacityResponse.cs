using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Represents the acknowledgment message received for a write c o2 capacity command.
    /// </summary>
    /// <see cref="DeviceMessage" />
    public class ClientWriteCO2CapacityResponse : DeviceMessage
    {
        private readonly bool _isValidAcknowledgement;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientWriteCO2CapacityResponse"/> class.
        /// </summary>
        /// <param name="comPort">The com port.</param>
        /// <param name="data">The data.</param>
        public ClientWriteCO2CapacityResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientAcknowledgeCO2Capacity, comPort, data)
        {
            // Splitting on the label and line breaks leaves the value as its own part, e.g. "Write
            // Capacity:True" gives "True".
            var messageParts = GetMessage().Split(new[] { "\r", "\n", "Write Capacity:" }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var parsedPart in messageParts)
            {
                // The first part that parses as a bool decides validity. A reply of "False", or
                // one with no bool at all, leaves this false.
                if (bool.TryParse(parsedPart, out _isValidAcknowledgement))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the acknowledgment is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if a valid acknowledgment message received; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValidAcknowledgement
        {
            get { return _isValidAcknowledgement; }
        }
    }
}
