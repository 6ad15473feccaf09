/*
 * Supplies the shared payload prefix for server game commands: the session id followed by the team
 * id. Subclasses call base.GetHailData() and append their own fields. They pass IgnoreSession or
 * IgnoreTeam (both 0) when the command is not scoped to a particular session or team.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public abstract class ServerGameCommandBase : ZigbeeHailCommand
    {
        protected const short IgnoreSession = 0;
        protected const byte IgnoreTeam = 0;

        protected ServerGameCommandBase(HailCommandType type, HailPacketFlags flag, string destinationAddress, short sessionId, byte teamId) : base(type, flag, destinationAddress)
        {
            SessionId = sessionId;
            TeamId = teamId;
        }

        public short SessionId { get; set; }
        public byte TeamId { get; set; }

        protected override byte[] GetHailData()
        {
            var returnValue = new List<byte>();
            returnValue.AddRange(SessionId.GetBytes());
            returnValue.Add(TeamId);

            return returnValue.ToArray();
        }
    }
}
