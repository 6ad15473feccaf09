/*
 * AreYouThere command with a four-byte zero payload; without a communicator, Send goes through the
 * static InfraredCommand.SerialPortCommunicator.
 */
using PelbeNo.IO.Ports.Infrared.Enums;

namespace PelbeNo.IO.Ports.Infrared.Commands
{
    public class ServerAreYouThere : InfraredCommand
    {
        public ServerAreYouThere(ISerialPortCommunicator serialPortCommunicator) : base(InfraredPacketType.AreYouThere, serialPortCommunicator)
        {
        }

        public ServerAreYouThere() : base(InfraredPacketType.AreYouThere)
        {
        }

        protected override byte[] GetData()
        {
            return new byte[4];
        }
    }
}
