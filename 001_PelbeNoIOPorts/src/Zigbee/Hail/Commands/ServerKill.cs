/*
 * Builds a kill command: the shared session and team prefix, then a kill code byte and a flags
 * byte. Overloads fill any missing parts with IgnoreSession, IgnoreTeam or a fixed default
 * destination address. Every constructor ends in the full one, which sets KillCode to LandMine and
 * turns RespawnDisabled on. A default kill therefore also blocks respawn until the caller clears
 * that flag.
 */
using System.Linq;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerKill : ServerGameCommandBase
    {
        public ServerKill(string destinationAddress) : this(destinationAddress, IgnoreSession, IgnoreTeam)
        {

        }

        public ServerKill(short sessionId) : this("000000000000FFFF", sessionId, IgnoreTeam)
        {

        }

        public ServerKill(short sessionId, byte teamId) : this("000000000000FFFF", sessionId, teamId)
        {

        }

        public ServerKill(string destinationAddress, short sessionId, byte teamId) : base(HailCommandType.ServerKill, HailPacketFlags.None, destinationAddress, sessionId, teamId)
        {
            KillCode = ServerCodes.LandMine;
            RespawnDisabled = true;
        }
        public ServerCodes KillCode { get; set; }
        public ServerKillFlags KillFlags { get; set; }
        public bool RespawnDisabled
        {
            get => KillFlags.HasFlag(ServerKillFlags.RespawnDisabled);
            set
            {
                SetFlag(value, ServerKillFlags.RespawnDisabled);
            }
        }

        protected override byte[] GetHailData()
        {
            var returnValue = base.GetHailData().ToList();
            returnValue.Add((byte)KillCode);
            returnValue.Add((byte)KillFlags);
            return returnValue.ToArray();
        }

        /// <summary>
        /// Sets or clears one bit of KillFlags. Clearing goes through ushort and ANDs with the
        /// flag's complement, leaving the other bits as they were.
        /// </summary>
        private void SetFlag(bool value, ServerKillFlags flag)
        {
            if (value)
            {
                KillFlags |= flag;
            }
            else
            {
                KillFlags = (ServerKillFlags)((ushort)KillFlags & ~(ushort)flag);
            }
        }
    }
}
