using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Represents the acknowledgment message received for a infrared mode command.
    /// </summary>
    /// <see cref="DeviceMessage" />
    public class ClientIrModeResponse : DeviceMessage
    {
        private const string Delimiter = "Currently:";
        private const string ValidMessage = "Sets the IR output mode.";
        private readonly string _message;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientIrModeResponse"/> class.
        /// </summary>
        /// <param name="comPort">The com port.</param>
        /// <param name="data">The data.</param>
        public ClientIrModeResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientHeroBlastIrModeResponse, comPort, data)
        {
            _message = GetMessage();
        }

        /// <summary>
        /// Gets a value indicating whether the gun's output mode is set to single or repeat.
        /// </summary>
        public GunOutputMode GunOutputMode
        {
            get
            {
                if (!IsValidAcknowledgement)
                {
                    throw new ArgumentException();
                }

                // Everything after "Currently:" is taken, e.g. "Currently:Repeat" gives "Repeat".
                // The match here ignores case, but IsValidAcknowledgement requires the exact
                // casing, so a lower-case reply is rejected before this line runs.
                int index = _message.IndexOf(Delimiter, StringComparison.InvariantCultureIgnoreCase) + Delimiter.Length;
                GunOutputMode outputMode;
                // Any text that is not a GunOutputMode name, including trailing text on later
                // lines, falls back to the enum's default value rather than throwing.
                return !Enum.TryParse(_message.Remove(0, index), true, out outputMode) ? default(GunOutputMode) : outputMode;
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
            // Both the usage text and the delimiter must be present; the GunOutputMode getter
            // throws when this is false.
            get { return _message.Contains(ValidMessage) && _message.Contains(Delimiter); }
        }
    }
}
