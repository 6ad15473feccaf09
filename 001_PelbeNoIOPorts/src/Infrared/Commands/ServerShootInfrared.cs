/*
 * ShootInfrared command whose payload is the bytes of Id, read when the frame is built, which must
 * come to exactly four bytes.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Infrared.Enums;

namespace PelbeNo.IO.Ports.Infrared.Commands
{
    public class ServerShootInfrared : InfraredCommand
    {
        public ServerShootInfrared(uint id) : base(InfraredPacketType.ShootInfrared)
        {
            Id = id;
        }

        public uint Id { get; set; }

        protected override byte[] GetData()
        {
            return Id.GetBytes();
        }
    }
}
