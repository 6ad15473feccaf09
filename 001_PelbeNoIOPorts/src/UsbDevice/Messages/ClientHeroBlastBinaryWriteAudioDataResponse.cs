using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Represents the acknowledgment message received for a Hero Blast write audio data binary command.
    /// </summary>
    /// <see cref="DeviceMessage"/>
    public class ClientHeroBlastBinaryWriteAudioDataResponse : DeviceMessage
    {
        private const string SuccessResponse = "WRITE AUDIO DATA:SUCCESS";
        private const string FailResponse = "WRITE AUDIO DATA:FAIL";

        private readonly bool _isValid;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHeroBlastBinaryWriteAudioDataResponse"/> class.
        /// </summary>
        /// <param name="comPort">The com port.</param>
        /// <param name="data">The data.</param>
        public ClientHeroBlastBinaryWriteAudioDataResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientHeroBlastBinaryWriteAudioDataResponse, comPort, data)
        {
            // The reply text is read once here, so validity and outcome are fixed when the message
            // is built.
            var message = GetMessage();
            _isValid = IsValidMessage(message);

            // WasSuccess stays false for an unrecognized reply, so callers must check
            // IsValidAcknowledgement first to tell "failed" from "not this reply".
            if (_isValid)
            {
                WasSuccess = message.Contains(SuccessResponse);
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
        /// Gets a value indicating whether the upload operation was a success.
        /// </summary>
        /// <value>
        /// <c>true</c> if the message received indicates success; otherwise, <c>false</c>.
        /// </value>
        public bool WasSuccess { get; private set; }

        /// <summary>
        /// Determines whether the specified message is a valid or invalid acknowledgment.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public static bool IsValidMessage(string message)
        {
            // Both texts are matched anywhere in the buffer, so extra leading or trailing output
            // from the device does not stop recognition.
            return message.Contains(SuccessResponse) || message.Contains(FailResponse);
        }
    }
}
