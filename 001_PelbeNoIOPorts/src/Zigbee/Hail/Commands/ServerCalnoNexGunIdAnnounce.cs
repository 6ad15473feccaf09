/*
 * Builds the device-flagged announcement of a block of gun ids for a session, given as a first id
 * and a count. The payload is session id, id count, first id and Crc, in that order.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerCalnoNexGunIdAnnounce : ZigbeeHailCommand
    {
        /// <summary>
        /// Uses a fixed default destination address. StaggerResponse is set only in this
        /// constructor, so commands built with an explicit address keep the base default.
        /// </summary>
        public ServerCalnoNexGunIdAnnounce(short sessionId, short firstGunId, short idCount) : this("000000000000FFFF", sessionId, firstGunId, idCount)
        {
            StaggerResponse = true;
        }

        public ServerCalnoNexGunIdAnnounce(string destinationAddress, short sessionId, short firstGunId, short idCount) : base(HailCommandType.ServerCalnoNexGunIdAnnounce,
            HailPacketFlags.Device, destinationAddress)
        {
            SessionId = sessionId;
            IdCount = idCount;
            FirstGunId = firstGunId;
        }

        public short SessionId { get; set; }
        public short IdCount { get; set; }
        private short FirstGunId { get; set; }

        private int Crc { get; set; }

        protected override byte[] GetHailData()
        {
            var returnValue = new List<byte>();
            returnValue.AddRange(SessionId.GetBytes());
            returnValue.AddRange(IdCount.GetBytes());
            returnValue.AddRange(FirstGunId.GetBytes());
            returnValue.AddRange(Crc.GetBytes());

            return returnValue.ToArray();
        }
    }
}
