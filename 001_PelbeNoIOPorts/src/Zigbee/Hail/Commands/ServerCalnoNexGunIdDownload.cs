/*
 * Builds the device-flagged download of up to MaxPlayerRecords CalnoNex player records for a
 * session. Each record carries device id, type, team, damage values, Zigbee address and name.
 * GetHailData writes the session id and a record count, then each supplied record, then pads with
 * zero-filled 31-byte slots so the payload always has MaxPlayerRecords slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Utility;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerCalnoNexGunIdDownload : ZigbeeHailCommand
    {
        public const int MaxPlayerRecords = 2;

        public ServerCalnoNexGunIdDownload(short sessionId, ICollection<ICalnoNexPlayerData> playerData) : this("000000000000FFFF")
        {
            // Rejects a null collection or one holding more than MaxPlayerRecords (2) entries.
            // This check runs only after the chained address constructor has already finished.
            if (playerData == null || playerData.Count > MaxPlayerRecords)
            {
                throw new Exception($"ServerCalnoNexGunIdDownload must contain 1 to {MaxPlayerRecords} Player Records.");
            }

            SessionId = sessionId;
            PlayerData = playerData;
        }
        public ServerCalnoNexGunIdDownload(string destinationAddress) : base(HailCommandType.ServerCalnoNexGunIdDownload,
            HailPacketFlags.Device, destinationAddress)
        {
        }

        public IEnumerable<ICalnoNexPlayerData> PlayerData { get; set; }
        public short SessionId { get; set; }

        protected override byte[] GetHailData()
        {
            var returnValue = new List<byte>();
            var emptyPlayerRecord = new byte[31];

            returnValue.AddRange(SessionId.GetBytes());
            returnValue.Add((byte)PlayerData.Count());

            foreach (var playerRecord in PlayerData)
            {
                returnValue.AddRange(GetBytes(playerRecord));
            }

            // For example, one player record gives 2 - 1 = 1 padding slot, and two records give
            // none. The count byte written above still holds the real number of records, not the
            // padded slot count.
            for (int i = 0; i < MaxPlayerRecords - PlayerData.Count(); i++)
            {
                returnValue.AddRange(emptyPlayerRecord);
            }

            return returnValue.ToArray();
        }

        /// <summary>
        /// DeviceId is narrowed to short before serialization. ZigbeeAddress is converted with
        /// GetZigbeeAddressByteArray, and the name is requested as 14 ASCII bytes followed by a
        /// zero byte.
        /// </summary>
        private static IEnumerable<byte> GetBytes(ICalnoNexPlayerData playerData)
        {
            var deviceRecord = (short)playerData.DeviceId;
            var returnValue = new List<byte>();
            returnValue.AddRange(deviceRecord.GetBytes());
            returnValue.Add((byte)playerData.DeviceType);
            returnValue.Add(playerData.TeamNumber);
            returnValue.AddRange(playerData.NormalDamage.GetBytes());
            returnValue.AddRange(playerData.TeamDamage.GetBytes());
            returnValue.AddRange(playerData.ZigbeeAddress.GetZigbeeAddressByteArray());
            returnValue.AddRange(playerData.PlayerName.GetBytes(StringEncoding.ASCII, 14));
            returnValue.Add(0x00);

            return returnValue.ToArray();
        }
    }
}
