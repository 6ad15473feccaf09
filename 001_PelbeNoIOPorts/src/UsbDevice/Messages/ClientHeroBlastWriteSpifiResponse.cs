using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Represents the acknowledgment message received for a Hero Blast Write Spifi binary command.
    /// </summary>
    /// <see cref="DeviceMessage"/>
    public class ClientHeroBlastWriteSpifiResponse : DeviceMessage
    {
        private readonly bool _isValid;
        private const string SuccessResponse = "SPIFI Write Status:SUCCESS";
        private const string FailureResponse = "SPIFI Write Status:FAIL";

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHeroBlastWriteSpifiResponse"/> class.
        /// </summary>
        /// <param name="comPort">The com port.</param>
        /// <param name="data">The data.</param>
        public ClientHeroBlastWriteSpifiResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientHeroBlastSpifiWriteResponse, comPort, data)
        {
            var message = GetMessage();
            _isValid = IsValidMessage(message);

            // WasSucess stays false for an unrecognized reply; check IsValidAcknowledgement first.
            if (_isValid)
            {
                WasSucess = message.Contains(SuccessResponse);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the acknowledgment is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if a valid acknowledgment message was received; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValidAcknowledgement
        {
            get { return _isValid; }
        }

        /// <summary>
        /// Gets a value indicating whether [was sucess] [the specified message].
        /// </summary>
        public bool WasSucess { get; private set; }

        /// <summary>
        /// Determines whether the specified message is a valid or invalid acknowledgment.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public static bool IsValidMessage(string message)
        {
            // Both texts are matched anywhere in the buffer, so surrounding device output is
            // tolerated.
            return message.Contains(SuccessResponse) || message.Contains(FailureResponse);
        }
    }
}
