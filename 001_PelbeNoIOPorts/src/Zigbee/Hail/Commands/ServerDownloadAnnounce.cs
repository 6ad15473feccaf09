/*
 * Builds a PAN-specific download announcement whose payload is four short values: session id,
 * entity count, id count and first id used.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerDownloadAnnounce : ZigbeeHailCommand
    {

        public ServerDownloadAnnounce(string destinationAddress, short sessionId, short numberOfEntities, short numberOfIds, short firstIdUsed) : base(HailCommandType.ServerDownloadAnnounce, HailPacketFlags.PanSpecific, destinationAddress)
        {
            SessionId = sessionId;
            NumberOfEntities = numberOfEntities;
            NumberOfIds = numberOfIds;
            FirstIdUsed = firstIdUsed;
        }

        public short SessionId { get; set; }

        public short NumberOfEntities { get; set; }

        public short NumberOfIds { get; set; }

        public short FirstIdUsed { get; set; }

        /// <summary>
        /// Each field is serialized by the short GetBytes extension, so that extension decides the
        /// byte order. The order of the four calls is the wire order.
        /// </summary>
        protected override byte[] GetHailData()
        {
            var list = new List<byte>();
            list.AddRange(SessionId.GetBytes());
            list.AddRange(NumberOfEntities.GetBytes());
            list.AddRange(NumberOfIds.GetBytes());
            list.AddRange(FirstIdUsed.GetBytes());
            return list.ToArray();
        }
    }
}
