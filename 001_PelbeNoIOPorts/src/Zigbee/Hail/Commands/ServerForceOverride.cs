/*
 * Builds the ServerForceOverride hail command, whose payload is empty, so the command type and
 * destination are all that is sent.
 */
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerForceOverride : ZigbeeHailCommand
    {
        public ServerForceOverride(string destinationAddress)
            : base(HailCommandType.ServerForceOverride, HailPacketFlags.None, destinationAddress)
        { }

        protected override byte[] GetHailData()
        {
            return new byte[0];
        }
    }
}
