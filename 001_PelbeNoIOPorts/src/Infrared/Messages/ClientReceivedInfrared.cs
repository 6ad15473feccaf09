/*
 * Incoming message for a received infrared code: Id decodes the four data bytes each time it is
 * read, and IdAsHex shows it as eight uppercase hex digits, e.g. 255 → 000000FF.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Infrared.Enums;

namespace PelbeNo.IO.Ports.Infrared.Messages
{
    public class ClientReceivedInfrared : InfraredMessage
    {
        private const int IdStartingIndex = 0;

        public ClientReceivedInfrared(byte[] data) : base(InfraredPacketType.ReceivedInfrared, data)
        {
        }

        public uint Id => Data.ToUInt32(IdStartingIndex);
        public string IdAsHex => Id.ToString("X8");
    }
}
