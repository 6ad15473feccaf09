/*
 * Builds a hail packet that carries only an acknowledgment: command type None, the
 * ContainsAcknowledgment flag, an empty payload, and optionally an acknowledgment number stored on
 * the base class.
 */
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerAcknowledge : ZigbeeHailCommand
    {
        public ServerAcknowledge(string destinationAddress, byte acknowledgeNumber) : this(destinationAddress)
        {
            AcknowledgmentNumber = acknowledgeNumber;
        }

        public ServerAcknowledge(string destinationAddress) : base(HailCommandType.None, HailPacketFlags.ContainsAcknowledgment, destinationAddress)
        {
        }

        protected override byte[] GetHailData()
        {
            return new byte[] { };
        }
    }
}
