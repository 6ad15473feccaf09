/*
 * Builds a peer-report hail command for a hit or damage event, carrying only the shot device's gun
 * id and the event type, without acknowledgment. It passes zeros for ServerGameCommandBase's two
 * extra constructor arguments.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using HailCmdType = PelbeNo.IO.Ports.Zigbee.Hail.Enums.HailCommandType;
using HailFlags = PelbeNo.IO.Ports.Zigbee.Hail.Enums.HailPacketFlags;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerPeerReportHitDamaged : ServerGameCommandBase
    {
        public ServerPeerReportHitDamaged(string destinationAddress, CommandEventType eventType, int shotDeviceGunId)
            : base(HailCmdType.ServerPeerReportHitDamaged, HailFlags.None, destinationAddress, 0, 0)
        {
            EventType = eventType;
            ShotDeviceGunId = shotDeviceGunId;
        }

        /// <summary>
        /// Fixed at construction, while ShotDeviceGunId can still be changed before sending.
        /// </summary>
        public CommandEventType EventType { get; private set; }

        public int ShotDeviceGunId { get; set; }

        /// <summary>
        /// The layout matches the first two fields of ServerHostPeerReportEvent: an int gun id,
        /// then the event type cast to short.
        /// </summary>
        protected override byte[] GetHailData()
        {
            var returnVal = new List<byte>();

            returnVal.AddRange(ShotDeviceGunId.GetBytes());
            returnVal.AddRange(((short)EventType).GetBytes());
            return returnVal.ToArray();
        }
    }
}
