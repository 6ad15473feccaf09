/*
 * Defines a hail command whose payload is empty, so the command type alone carries its meaning.
 */
using static PelbeNo.IO.Ports.Zigbee.Hail.Enums.HailCommandType;
using HailFlags = PelbeNo.IO.Ports.Zigbee.Hail.Enums.HailPacketFlags;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerOverrideRelease : ZigbeeHailCommand
    {
        /// <summary>
        /// Inside this class the bare name ServerOverrideRelease refers to the class itself rather
        /// than the statically imported enum member, so the enum value is qualified.
        /// </summary>
        public ServerOverrideRelease(string destinationAddress)
            : base(Enums.HailCommandType.ServerOverrideRelease, HailFlags.None, destinationAddress)
        {
        }

        protected override byte[] GetHailData()
        {
            return new byte[] { };
        }
    }
}
