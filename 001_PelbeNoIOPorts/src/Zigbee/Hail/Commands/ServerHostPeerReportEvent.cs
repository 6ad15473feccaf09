/*
 * Builds a peer-report hail command carrying a shot device's gun id, an event type and running
 * kill, hit and heal totals, without acknowledgment. It derives from ServerGameCommandBase,
 * passing zeros for that base's two extra constructor arguments.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using HailCmdType = PelbeNo.IO.Ports.Zigbee.Hail.Enums.HailCommandType;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerHostPeerReportEvent : ServerGameCommandBase
    {
        public CommandEventType EventType { get; private set; }

        public int ShotDeviceGunId { get; set; }

        /// <summary>
        /// The arguments arrive as kills, hits, heals. The assignment order below does not matter
        /// because each value goes to its own property.
        /// </summary>
        public ServerHostPeerReportEvent(string destinationAddress, CommandEventType eventType, int shotDeviceGunId, short totalKills, short totalHits, short totalHeals)
            : base(HailCmdType.ServerHostPeerReportEvent, HailPacketFlags.None, destinationAddress, 0, 0)
        {
            EventType = eventType;
            ShotDeviceGunId = shotDeviceGunId;
            TotalHeals = totalHeals;
            TotalKills = totalKills;
            TotalHits = totalHits;
        }

        public short TotalKills { get; set; }

        public short TotalHits { get; set; }

        public short TotalHeals { get; set; }

        /// <summary>
        /// The payload holds the gun id as an int, then the event type, then kills, hits and heals
        /// in that order.
        /// </summary>
        protected override byte[] GetHailData()
        {
            var returnVal = new List<byte>();

            returnVal.AddRange(ShotDeviceGunId.GetBytes());
            // The enum is cast to short before encoding. This unchecked cast keeps only the low 16
            // bits of a larger value.
            returnVal.AddRange(((short)EventType).GetBytes());
            returnVal.AddRange(TotalKills.GetBytes());
            returnVal.AddRange(TotalHits.GetBytes());
            returnVal.AddRange(TotalHeals.GetBytes());

            return returnVal.ToArray();
        }

    }
}
