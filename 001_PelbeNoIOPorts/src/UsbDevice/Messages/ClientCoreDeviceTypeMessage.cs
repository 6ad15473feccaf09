/*
 * Reads the device's current type from its text reply. The constructor checks for the marker text
 * and a closing parenthesis, then takes the number between the marker and the first '(' after it
 * and maps it onto DeviceType.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System;
    using System.Collections.Generic;
    using Common.Enums;
    using Common.Extensions;
    using Enums;

    public class ClientCoreDeviceTypeMessage : DeviceMessage
    {
        private const string Response = "Sets the device type, currently:";

        public ClientCoreDeviceTypeMessage(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientCoreDeviceTypeMessage, comPort, data)
        {
            var message = GetMessage();
            IsValidAcknowledgement = IsValidMessage(message);
            // Parsing runs even when the reply failed validation, so it expects the marker to be
            // followed somewhere by '('.
            DeviceType = ParseDeviceType(message);
        }

        public override bool IsValidAcknowledgement
        {
            get;
        }

        public DeviceType DeviceType
        {
            get;
        }

        public static bool IsValidMessage(string message)
        {
            return message.Contains(Response) && message.Contains(")");
        }

        private static DeviceType ParseDeviceType(string message)
        {
            var typeMessage = message.Substring(message.IndexOf(Response, StringComparison.Ordinal) + Response.Length);
            typeMessage = typeMessage.Substring(0, typeMessage.IndexOf("(", StringComparison.Ordinal)).Trim();
            if (short.TryParse(typeMessage, out var shortType))
            {
                // Example: 'currently: 3 (...)' trims to '3'. A number with no DeviceType member,
                // or text that is not a number, yields Unknown.
                return Enum.IsDefined(typeof(DeviceType), shortType) ? (DeviceType)shortType : DeviceType.Unknown;
            }

            return DeviceType.Unknown;
        }
    }
}
