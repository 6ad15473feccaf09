/*
 * Builds the payload of a ServerDownloadId hail command, which carries a session id and a list of
 * device records. The three constructors chain into the last one, which fixes the command type and
 * destination. GetHailData writes a short header and then one fixed-layout entry per record,
 * sorted by GunId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerDownloadId : ZigbeeHailCommand
    {
        public const int MaxPlayerRecords = 8;

        /// <summary>
        /// Uses the fixed address string "000000000000FFFF" as the destination when the caller
        /// gives none.
        /// </summary>
        public ServerDownloadId(short sessionId, short recordNumberFirstPlayer, IList<IDeviceData> deviceRecords)
            : this(sessionId, recordNumberFirstPlayer, deviceRecords, "000000000000FFFF")
        { }

        /// <summary>
        /// Passes targetAddress first, which selects the destination-first overload that sets every
        /// property.
        /// </summary>
        public ServerDownloadId(short sessionId, short recordNumberFirstPlayer, IList<IDeviceData> deviceRecords, string targetAddress)
            : this(targetAddress, sessionId, recordNumberFirstPlayer, deviceRecords)
        {
            SessionId = sessionId;
        }

        public ServerDownloadId(string destinationAddress, short sessionId, short recordNumberFirstPlayer, IList<IDeviceData> deviceRecords)
            : base(HailCommandType.ServerDownloadId, HailPacketFlags.None, destinationAddress)
        {
            SessionId = sessionId;
            DeviceRecords = deviceRecords;
            RecordNumberOfFirstId = recordNumberFirstPlayer;
        }

        public short SessionId { get; set; }
        public short RecordNumberOfFirstId { get; set; }
        public IList<IDeviceData> DeviceRecords { get; set; }

        protected override byte[] GetHailData()
        {
            var buffer = new List<byte>();
            buffer.AddRange(SessionId.GetBytes());
            // The record count is cast to a byte, so the list must stay within 255 entries; for
            // example, 256 records would be sent as a count of 0.
            buffer.Add((byte)DeviceRecords.Count);
            buffer.AddRange(RecordNumberOfFirstId.GetBytes());

            // Entries go out ordered by GunId, not in list order, so RecordNumberOfFirstId refers
            // to the sorted order; for GunIds 7, 3 and 5 the order sent is 3, 5, 7.
            foreach (var record in DeviceRecords.OrderBy(x => x.GunId))
            {
                // Each entry holds Index, GunId, DeviceType and SubType as single bytes, then
                // NormalDamage and TeamDamage, always in that order.
                buffer.AddRange(record.Index.GetBytes());
                buffer.AddRange(record.GunId.GetBytes());
                buffer.Add((byte)record.DeviceType);
                buffer.Add((byte)record.SubType);
                buffer.AddRange(record.NormalDamage.GetBytes());
                buffer.AddRange(record.TeamDamage.GetBytes());
            }

            return buffer.ToArray();
        }
    }
}
