/*
 * Reads the console's reply to a USB operation setting line by line, splitting only on '\r', and
 * takes the text after the last ':' of a matching line as an On/Off value. The acknowledgement is
 * valid only once the USB operation value maps to true or false.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientAcknowledgeSettingUsbOperation : DeviceMessage
    {
        public ClientAcknowledgeSettingUsbOperation(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientAcknowledgeSettingUsbOperation, comPort, data)
        {
            var messages = GetMessage().Split(new[] { '\r' }).ToList();

            foreach (var message in messages)
            {
                // The loop stops at the first USB operation line, so an Unlimited Ammo line is
                // read only when it comes before that line.
                if (message.Contains("USB operation:"))
                {
                    Enabled = TermainlSettingToBool(message.Split(new[] { ':' }).Last());
                    break;
                }

                if (message.Contains("Unlimited Ammo:"))
                {
                    UnlimitedAmmo = TermainlSettingToBool(message.Split(new[] { ':' }).Last());
                }
            }

            /*
             * The v3 console can echo either the respond.
             * Response: Initializing USB operation: Off
             * Response: USB operation: Off
             * 
             * The v3 console can echo either the respond.
             * Response: Unlimited Ammo: Off
             * 
             */
        }

        public override bool IsValidAcknowledgement => Enabled != null;

        public bool? Enabled { get; private set; }

        public bool? UnlimitedAmmo { get; private set; }

        /// <summary>
        /// Maps exactly "On" to true and "Off" to false; any other text, including other casing or
        /// surrounding whitespace, gives null.
        /// </summary>
        private bool? TermainlSettingToBool(string setting)
        {
            switch (setting)
            {
                case "Off":
                    return false;
                case "On":
                    return true;
                default:
                    return null;
            }
        }
    }
}
