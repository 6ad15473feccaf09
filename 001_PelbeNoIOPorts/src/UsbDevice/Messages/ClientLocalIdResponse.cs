using System;
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Represents the acknowledgment message received for a infrared identifier	 command.
    /// </summary>
    /// <see cref="DeviceMessage" />
    public class ClientLocalIdResponse : DeviceMessage
    {
        /// <summary>
        /// The Infrared technology 3 (IrTech3) local identification response
        /// </summary>
        public const string IrTech3LocalIdResponse = "Local id set to:";

        /// <summary>
        /// The iRsmg local id response
        /// </summary>
        public const string IrsmgLocalIdResponse = "Sets the local IR id [1 - 2047], currently:";

        private readonly string _message;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientLocalIdResponse"/> class.
        /// </summary>
        /// <param name="comPort">The com port.</param>
        /// <param name="data">The data.</param>
        public ClientLocalIdResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientInfraredIdResponse, comPort, data)
        {
            _message = GetMessage();
        }

        /// <summary>
        /// Gets the infrared id.
        /// </summary>
        public short InfraredId
        {
            get
            {
                if (!IsValidAcknowledgement)
                {
                    return 0;
                }

                // Takes the text after the last colon, e.g. "Local id set to: 15" gives " 15",
                // which short.TryParse accepts because it allows surrounding whitespace.
                int lastIndexOfIdentificationValue = _message.LastIndexOf(":", StringComparison.InvariantCulture);
                // A colon at position 0 or none at all leaves no label, so 0 is returned.
                if (lastIndexOfIdentificationValue <= 0)
                {
                    return 0;
                }

                short irId;
                int idStartIndex = lastIndexOfIdentificationValue + 1;
                // Non-numeric text, or a value outside the short range, yields 0. Zero is
                // therefore also the "unknown" value.
                return !short.TryParse(_message.Substring(idStartIndex), out irId) ? (short)0 : irId;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the acknowledgment is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if a valid acknowledgment message was received; otherwise, <c>false</c>.
        /// </value>
        public sealed override bool IsValidAcknowledgement
        {
            get
            {
                return _message.Contains(IrTech3LocalIdResponse) || _message.Contains(IrsmgLocalIdResponse);
            }
        }
    }
}
