/*
 * Builds a heal command that carries an amount and a code after the shared session and team
 * prefix. The shorter constructors fill in IgnoreSession and IgnoreTeam, so a heal built from only
 * an address and an amount serializes session 0 and team 0.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerHeal : ServerGameCommandBase
    {
        public ServerHeal(string destinationAddress, short healAmount) : this(destinationAddress, healAmount, IgnoreSession)
        { }

        public ServerHeal(string destinationAddress, short healAmount, short sessionId) : this(destinationAddress, healAmount, sessionId, IgnoreTeam)
        { }

        public ServerHeal(string destinationAddress, short healAmount, short sessionId, byte teamId) : base(HailCommandType.ServerHeal, HailPacketFlags.None, destinationAddress, sessionId, teamId)
        {
            HealAmount = healAmount;
            // HealCode starts at ServerCodes.Base and can be changed before serialization; it is
            // written as a single byte after the amount.
            HealCode = ServerCodes.Base;
        }

        public short HealAmount { get; set; }
        public ServerCodes HealCode { get; set; }

        protected override byte[] GetHailData()
        {
            var returnValue = base.GetHailData().ToList();
            returnValue.AddRange(HealAmount.GetBytes());
            returnValue.Add((byte)HealCode);
            return returnValue.ToArray();
        }
    }
}
