/*
 * Reads an alarm ammo count by parsing the text after the reply's last colon as a byte. When
 * parsing fails, IsValidAcknowledgement is false and AlarmAmmo stays 0.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientAlarmAmmoResponse : DeviceMessage
    {
        public ClientAlarmAmmoResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientAmmoAlarmResposne, comPort, data)
        {
            var message = GetMessage();
            var lastIndexOfZigbeeChannel = message.LastIndexOf(":", System.StringComparison.Ordinal);
            // With no colon, LastIndexOf gives -1 and the whole reply is parsed. byte.TryParse
            // accepts a trailing "\r\n" but rejects values above 255.
            message = message.Substring(lastIndexOfZigbeeChannel + 1);
            byte alarmAmmo;
            IsValidAcknowledgement = byte.TryParse(message, out alarmAmmo);

            if (IsValidAcknowledgement)
            {
                AlarmAmmo = alarmAmmo;
            }
        }

        public sealed override bool IsValidAcknowledgement { get; }

        public byte AlarmAmmo { get; }
    }
}
