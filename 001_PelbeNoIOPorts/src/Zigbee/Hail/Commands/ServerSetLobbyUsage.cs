/*
 * Sets whether guns may be used in the lobby, sending LobbyFlags as a one-byte payload;
 * GunUsageAllowed is a bool view over the AllowGunUsage bit.
 */
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerSetLobbyUsage : ZigbeeHailCommand
    {
        public ServerSetLobbyUsage(bool gunUsageAllowed)
            : this(BroadcastAddress, gunUsageAllowed)
        {
            // The broadcast form clears RequiresAcknowledgement after the addressed constructor
            // has passed RequiresAcknowledgment to the base.
            RequiresAcknowledgement = false;
        }
        public ServerSetLobbyUsage(string destinationAddress, bool gunUsageAllowed)
            : base(HailCommandType.ServerSetLobbyUsage, HailPacketFlags.RequiresAcknowledgment, destinationAddress)
        {
            GunUsageAllowed = gunUsageAllowed;
        }

        public LobbyUsageFlags LobbyFlags { get; set; }
        public bool GunUsageAllowed
        {
            get { return LobbyFlags.HasFlag(LobbyUsageFlags.AllowGunUsage); }
            set { SetLobbyFlag(value, LobbyUsageFlags.AllowGunUsage); }
        }
        protected override byte[] GetHailData()
        {
            // The cast writes the flags as a single byte, so the payload is always exactly one
            // byte long.
            return new byte[] { (byte)LobbyFlags };
        }
        private void SetLobbyFlag(bool value, LobbyUsageFlags flag)
        {
            if (value) LobbyFlags |= flag;
            else LobbyFlags &= ~flag;
        }
    }
}
