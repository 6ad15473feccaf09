/*
 * Builds the BattleQuestV3 game-information hail, sent with the ExpectsPlayerId flag, by packing
 * its public settings into a payload in a fixed order. The order is: game bit field, session id,
 * team map, minimum and maximum valid id, game duration, the team-and-gun-id value, two
 * status-report intervals in 10 ms units, and a name followed by a zero byte.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerGameInformationBattleQuestV3 : ZigbeeHailCommand
    {
        private const int ExpectedNameByteLength = 14;

        public GameInformationBattleQuestV3BitField GameBitField { get; set; }

        public byte SessionId { get; set; }

        public TeamMapBattleQuestV3BitField TeamMap { get; set; }

        public byte MinimumValidId { get; set; }

        public byte MaximumValidId { get; set; }

        public short GameDurationSeconds { get; set; }
        public TeamAndGunIdBitField TeamAndGunId { get; set; }

        public int StatusReportMinimumMilliseconds { get; set; }
        public int StatusReportMaximumMilliseconds { get; set; }

        public string Name { get; set; }

        public ServerGameInformationBattleQuestV3(string destinationAddress) : base(HailCommandType.ServerGameInformationBattleQuestV3, HailPacketFlags.ExpectsPlayerId, destinationAddress)
        {
            Name = string.Empty;
        }

        protected override byte[] GetHailData()
        {
            // A null Name is replaced by an empty string, which writes just the closing 0x00.
            Name = Name ?? string.Empty;
            // Each interval becomes one byte of 10 ms units: 1234 ms gives 123, and anything above
            // 2550 ms gives 0xff.
            var min = StatusReportMinimumMilliseconds > 2550 ? (byte)0xff : (byte)(StatusReportMinimumMilliseconds / 10);
            var max = StatusReportMaximumMilliseconds > 2550 ? (byte)0xff : (byte)(StatusReportMaximumMilliseconds / 10);
            var bytes = new List<byte> { GameBitField.ToByte(), SessionId, TeamMap.ToByte(), MinimumValidId, MaximumValidId };
            bytes.AddRange(GameDurationSeconds.GetBytes());
            bytes.AddRange(TeamAndGunId.ToUShort().GetBytes());
            bytes.Add(min);
            bytes.Add(max);
            // Passes a length of at most 14 for the name, and the 0x00 that follows ends it.
            bytes.AddRange(Name.GetBytes(PelbeNo.Common.Enums.StringEncoding.ASCII, Math.Min(ExpectedNameByteLength, Name.Length)));
            bytes.Add(0x00);

            return bytes.ToArray();
        }
    }
}
