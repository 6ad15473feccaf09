/*
 * Builds the preload payload for one player: the username as a 14-byte ASCII field, a zero byte,
 * then a color taken either from an explicit LED color or from a team color.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Exceptions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerPreloadInfo : ZigbeeHailCommand
    {
        private const int ExpectedNameByteLength = 14;

        public ServerPreloadInfo(string destinationAddress, string username, TeamColor color) : base(HailCommandType.ServerPreloadInfo, HailPacketFlags.None, destinationAddress)
        {
            this.Username = username;
            this.Color = color;
        }

        /// <summary>
        /// This overload leaves Color at its default value, and the first overload leaves LedColor
        /// null. Which one is called decides the color source.
        /// </summary>
        public ServerPreloadInfo(string destinationAddress, string username, LedColor color) : base(HailCommandType.ServerPreloadInfo, HailPacketFlags.None, destinationAddress)
        {
            this.Username = username;
            this.LedColor = color;
        }

        public string Username { get; }

        public TeamColor Color { get; }

        public LedColor? LedColor { get; set; }

        protected override byte[] GetHailData()
        {
            var list = new List<byte>();
            // The name is requested as 14 bytes and then terminated with a separate zero byte.
            list.AddRange(Username.GetBytes(PelbeNo.Common.Enums.StringEncoding.ASCII, ExpectedNameByteLength));
            list.Add(0x00);
            // A non-null LedColor always wins. Because LedColor has a public setter, assigning it
            // after using the team color constructor replaces the team color.
            list.AddRange(this.LedColor?.GetBytes() ?? this.Color.ToBaseLedColor().GetBytes());
            return list.ToArray();
        }
    }
}
