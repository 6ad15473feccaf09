/*
 * Pulls the fixed-asset timeout from a text reply. It scans each '\r'-separated line for the
 * marker and parses whatever remains once the marker is removed.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System.Collections.Generic;
    using Enums;

    public class ClientFixedAssetResponse : DeviceMessage
    {
        public const string ValidMessage = "FIXED ASSET timeout:";

        public ClientFixedAssetResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientFixedAssetResponse, comPort, data)
        {
            var messages = GetMessage().Split('\r');
            IsValidAcknowledgement = false;
            foreach (var message in messages)
            {
                if (message.Contains(ValidMessage))
                {
                    // Example: '\nFIXED ASSET timeout: 5000' leaves '\n 5000', which int.TryParse
                    // accepts because surrounding whitespace is allowed, giving 5000. A later
                    // matching line overwrites an earlier one.
                    if (int.TryParse(message.Replace(ValidMessage, string.Empty), out var value))
                    {
                        IsValidAcknowledgement = true;
                        TimeoutMilliseconds = value;
                    }
                    // The reply counts as valid whenever the marker appears, even when the number
                    // does not parse and TimeoutMilliseconds stays 0.
                    IsValidAcknowledgement = true;
                }
            }
        }

        public int TimeoutMilliseconds { get; }

        public override bool IsValidAcknowledgement
        {
            get;
        }
    }
}
