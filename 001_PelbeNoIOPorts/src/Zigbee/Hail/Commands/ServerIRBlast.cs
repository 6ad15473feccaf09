/*
 * Builds an infrared blast command for one gun. The payload is the session id, the gun id and the
 * IR tech type as a single byte. Unlike most commands here, the session id is a ushort and the gun
 * id a uint, so their bytes come from the unsigned GetBytes extensions.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerIRBlast : ZigbeeHailCommand
    {
        public ServerIRBlast(string destinationAddress, ushort sessionId, IRTechType irTechType, uint id) : base(
            HailCommandType.ServerIRBlast, HailPacketFlags.None, destinationAddress)
        {
            SessionId = sessionId;
            GunId = id;
            InfraredTechType = irTechType;
        }

        public ushort SessionId { get; set; }
        public uint GunId { get; set; }
        public IRTechType InfraredTechType { get; set; }

        protected override byte[] GetHailData()
        {
            var returnValue = new List<byte>();
            returnValue.AddRange(SessionId.GetBytes());
            returnValue.AddRange(GunId.GetBytes());
            returnValue.Add((byte)InfraredTechType);
            return returnValue.ToArray();
        }
    }
}
