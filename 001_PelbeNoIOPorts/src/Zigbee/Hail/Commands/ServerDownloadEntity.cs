/*
 * Builds an entity download packet. A header holding the session id, a one-byte record count and
 * the first entity id is followed by one record per loadable device. If no target address is
 * given, the address string "000000000000FFFF" is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerDownloadEntity : ZigbeeHailCommand
    {
        public const int MaxEntities = 5;
        private const int ExpectedNameByteLength = 14;

        /// <summary>
        /// This overload starts with an empty record list, so callers add devices to EntityRecords
        /// before sending.
        /// </summary>
        public ServerDownloadEntity(short sessionId, short firstId) : base(HailCommandType.ServerDownloadEntity, HailPacketFlags.None, "000000000000FFFF")
        {
            SessionId = sessionId;
            FirstIdEntityNumber = firstId;
            EntityRecords = new List<ILoadableDevice>();
        }

        public ServerDownloadEntity(short sessionId, short firstId, List<ILoadableDevice> entities) : this(sessionId, firstId, entities, "000000000000FFFF")
        {

        }

        public ServerDownloadEntity(short sessionId, short firstId, List<ILoadableDevice> entities, string targetAddress) : base(HailCommandType.ServerDownloadEntity, HailPacketFlags.None, targetAddress)
        {
            SessionId = sessionId;
            FirstIdEntityNumber = firstId;
            EntityRecords = entities;
        }

        public short SessionId { get; set; }

        public short FirstIdEntityNumber { get; set; }

        public List<ILoadableDevice> EntityRecords { get; set; }

        protected override byte[] GetHailData()
        {
            var list = new List<byte>();
            list.AddRange(SessionId.GetBytes());
            // The count is cast to byte, so it wraps above 255. MaxEntities is not checked here.
            list.Add((byte)EntityRecords.Count);
            list.AddRange(FirstIdEntityNumber.GetBytes());
            // Each record holds a team number byte, a slave shooter count byte, the player name
            // requested as 14 ASCII bytes, and a zero terminator byte.
            foreach (var record in EntityRecords)
            {
                list.Add(record.GetTeamNumber());
                // A null SlaveDeviceShooters is sent as a count of zero instead of throwing.
                if (record.SlaveDeviceShooters != null)
                {
                    // Count() enumerates the sequence, and the result is cast to byte.
                    list.Add((byte)record.SlaveDeviceShooters.Count());
                }
                else
                {
                    list.Add(0);
                }
                list.AddRange(record.PlayerName.GetBytes(PelbeNo.Common.Enums.StringEncoding.ASCII, ExpectedNameByteLength));
                list.Add(0x00);
            }
            return list.ToArray();
        }
    }
}
