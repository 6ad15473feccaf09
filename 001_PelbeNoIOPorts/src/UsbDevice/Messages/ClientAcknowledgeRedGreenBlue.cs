/*
 * Turns the reply to an RGB setting into a TeamColor. The colour defaults to Blue; a reply
 * containing "RGB values are set to:" is valid, and the text left after the prefix is looked up in
 * a fixed table of RGB triples.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientAcknowledgeRedGreenBlue : DeviceMessage
    {
        public const string ValidMessage = "RGB values are set to:";

        /// <summary>
        /// Keys must match exactly, as three decimal values separated by single spaces; a triple
        /// not listed here leaves the colour at Blue even though the acknowledgement is valid.
        /// </summary>
        private static readonly Dictionary<string, TeamColor> TeamColorMap = new Dictionary<string, TeamColor>
        {
            {"0 0 255", TeamColor.Blue},
            {"0 128 0", TeamColor.DarkGreen},
            {"255 0 0", TeamColor.Red},
            {"255 255 0", TeamColor.Yellow},
            {"128 0 128", TeamColor.Purple},
            {"255 128 0", TeamColor.Orange},
            {"128 128 128", TeamColor.Grey},
            {"255 255 255", TeamColor.White},
        };

        private const TeamColor DefaultTeamColor = TeamColor.Blue;

        public ClientAcknowledgeRedGreenBlue(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientAcknowledgeRedGreenBlue, comPort, data)
        {
            // Unlike most of our messages, we are creating the client acknowledgement even if the device doesn't return a properly formatted message.
            TeamColor = DefaultTeamColor;

            if (!GetMessage().Contains(ValidMessage))
            {
                return;
            }

            IsValidAcknowledgement = true;

            var messageSplit = GetMessage().Split(new[] { "\r", "\n", ValidMessage }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var message in messageSplit)
            {
                // Trimming lets a piece like " 255 0 0 ", left over once the prefix is cut away,
                // match the "255 0 0" key and give Red.
                var trimmedMessage = message.Trim();
                if (TeamColorMap.TryGetValue(trimmedMessage, out TeamColor result))
                {
                    TeamColor = result;
                }
            }
        }

        public override bool IsValidAcknowledgement { get; }

        public TeamColor TeamColor { get; }
    }
}
