/*
 * Reads the magazine debugging state from the first reply line that holds the marker, mapping the
 * text after its last colon to On, Off or unknown. The acknowledgement is valid only when that
 * text is recognised.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System.Collections.Generic;
    using System.Linq;
    using Enums;

    public class ClientMagazineIgnoreResponse : DeviceMessage
    {
        public const string StandardMagazineIgnoreResponse = "Magazine debugging:";

        public bool? Enabled { get; private set; }

        public ClientMagazineIgnoreResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientMagazineIgnoreResponse, comPort, data)
        {
            var messages = GetMessage().Split('\r').ToList();
            foreach (var message in messages)
            {
                if (message.Contains(StandardMagazineIgnoreResponse))
                {
                    Enabled = TerminalSettingToBool(message.Split(':').Last());
                    return;
                }
            }
        }

        public override bool IsValidAcknowledgement { get { return Enabled.HasValue; } }

        private bool? TerminalSettingToBool(string setting)
        {
            // The match is exact and case-sensitive with no trimming: ':On' gives true, but ': On'
            // with a space gives null.
            return setting switch
            {
                "Off" => false,
                "On" => true,
                _ => null
            };
        }
    }
}
