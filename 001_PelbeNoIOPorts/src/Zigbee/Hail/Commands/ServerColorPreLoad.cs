/*
 * Builds the color preload payload: a dead color followed by a base color and an active color for
 * each of exactly four teams. ToHash runs a CRC-16 over the same bytes, so a hash and a sent
 * packet built from the same state match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Exceptions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerColorPreLoad : ZigbeeHailCommand
    {

        public const int MaxTeams = 4;

        public LedColorShort Dead { get; set; }

        public List<TeamData> Teams { get; set; }

        public ServerColorPreLoad(string destinationAddress) : base(HailCommandType.ServerColorPreLoad, HailPacketFlags.None, destinationAddress)
        {
            // Teams starts with MaxTeams entries, so callers fill in colors in place rather than
            // adding teams.
            Teams = Enumerable.Range(0, MaxTeams).Select(x => new TeamData()).ToList();
        }
        public class TeamData
        {

            public LedColorShort BaseColor { get; set; }

            public LedColorShort ActiveColor { get; set; }
        }
        protected override byte[] GetHailData()
        {
            // Adding or removing teams after construction makes both GetHailData and ToHash throw.
            if (Teams.Count != MaxTeams)
            {
                throw new InvalidOperationException(String.Format("Team Count Must Be {0}", MaxTeams));
            }
            var list = new List<byte>();
            // The layout is the dead color, then for teams 0 to 3 the base color and the active
            // color. Reordering these lines changes both the packet and its hash.
            list.AddRange(Dead.GetBytes());
            foreach (var team in Teams)
            {
                list.AddRange(team.BaseColor.GetBytes());
                list.AddRange(team.ActiveColor.GetBytes());
            }
            return list.ToArray();
        }
        public ushort ToHash()
        {
            // The hash covers only the payload bytes from GetHailData.
            var data = GetHailData();
            return Crc16.CRCGet(data, true);
        }
    }
}
