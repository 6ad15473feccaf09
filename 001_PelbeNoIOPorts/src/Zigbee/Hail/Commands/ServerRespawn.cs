/*
 * Builds a respawn command: the shared session and team prefix followed by one respawn code byte,
 * which defaults to ServerCodes.Base. The shorter constructors pass IgnoreSession and IgnoreTeam,
 * so a respawn built from only an address serializes session 0 and team 0.
 */
using System.Linq;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerRespawn : ServerGameCommandBase
    {
        public ServerRespawn(string destinationAddress) : this(destinationAddress, IgnoreSession, IgnoreTeam)
        {
        }

        public ServerRespawn(string destinationAddress, short sessionId) : this(destinationAddress, sessionId, IgnoreTeam)
        {
        }

        public ServerRespawn(string destinationAddress, short sessionId, byte teamId) : base(HailCommandType.ServerRespawn, HailPacketFlags.None,
            destinationAddress, sessionId, teamId)
        {
            RespawnCode = ServerCodes.Base;
        }

        public ServerCodes RespawnCode { get; set; }

        protected override byte[] GetHailData()
        {
            var returnValue = base.GetHailData().ToList();
            returnValue.Add((byte)RespawnCode);
            return returnValue.ToArray();
        }
    }
}
