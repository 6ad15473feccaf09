/*
 * Builds a ServerDamage hail by appending a damage amount and a one-byte damage code to the
 * session and team payload produced by ServerGameCommandBase. The shorter constructors default
 * session and team to 0.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerDamage : ServerGameCommandBase
    {
        public ServerDamage(string destinationAddress, short damageAmount) : this(destinationAddress, damageAmount, 0, 0)
        {
        }

        public ServerDamage(string destinationAddress, short damageAmount, short sessionId) : this(destinationAddress, damageAmount, sessionId, 0)
        {
        }

        public ServerDamage(string destinationAddress, short damageAmount, short sessionId, byte teamId) : base(HailCommandType.ServerDamage, HailPacketFlags.None, destinationAddress, sessionId, teamId)
        {
            DamageAmount = damageAmount;
            // Every instance starts with the LandMine code; set DamageCode afterwards to send
            // another.
            DamageCode = ServerCodes.LandMine;
        }

        /// <summary>
        /// The amount of damage that the gun will take.
        /// </summary>
        public short DamageAmount { get; set; }

        public ServerCodes DamageCode { get; set; }


        protected override byte[] GetHailData()
        {
            // Base data comes first, so the damage amount and code always follow the base's
            // fields.
            var bytes = base.GetHailData().ToList();
            bytes.AddRange(DamageAmount.GetBytes());
            bytes.Add((byte)DamageCode);

            return bytes.ToArray();
        }
    }
}
