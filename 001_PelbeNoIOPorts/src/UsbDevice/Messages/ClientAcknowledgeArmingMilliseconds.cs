/*
 * Parses the device's reply to an arming-time setting. The time starts at the 1000 ms default, and
 * only a reply containing "Arming time set to(ms):" is marked valid and searched for a number.
 */
using System;
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientAcknowledgeArmingMilliseconds : DeviceMessage
    {
        public const int DefaultArmingMilliseconds = 1000;

        public const string ValidMessage = "Arming time set to(ms):";

        public ClientAcknowledgeArmingMilliseconds(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientAcknowledgeArmingMilliseconds, comPort, data)
        {
            //  Unlike most of our messages, we are creating the client acknowledgement even if the device doesn't return a properly formatted message.
            ArmingMilliseconds = DefaultArmingMilliseconds;

            if (!GetMessage().Contains(ValidMessage))
            {
                return;
            }

            IsValidAcknowledgement = true;

            // Splitting on line breaks and the prefix leaves the number as its own piece, e.g.
            // "Arming time set to(ms): 1500\r\n" yields " 1500", which int.TryParse accepts
            // despite the space; the last piece that parses wins.
            var messageSplit = GetMessage().Split(new[] { "\r", "\n", ValidMessage }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var message in messageSplit)
            {
                if (int.TryParse(message, out int result))
                {
                    ArmingMilliseconds = result;
                }
            }
        }

        public int ArmingMilliseconds { get; }

        public override bool IsValidAcknowledgement { get; }
    }
}
