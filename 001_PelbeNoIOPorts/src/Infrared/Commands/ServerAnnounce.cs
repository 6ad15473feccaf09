/*
 * Announce command carrying the software version: GetData concatenates the major bytes and then
 * the minor bytes, and the base class rejects the payload unless the total is exactly four bytes.
 */
using System.Linq;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Infrared.Commands
{
    public class ServerAnnounce : InfraredCommand
    {
        public ServerAnnounce(ushort softwareVersionMajor, ushort softwareVersionMinor) : base(Enums.InfraredPacketType.Announce)
        {
            SoftwareVersionMajor = softwareVersionMajor;
            SoftwareVersionMinor = softwareVersionMinor;
        }

        public ushort SoftwareVersionMajor { get; private set; }
        public ushort SoftwareVersionMinor { get; private set; }

        protected override byte[] GetData()
        {
            return SoftwareVersionMajor.GetBytes().Concat(SoftwareVersionMinor.GetBytes()).ToArray();
        }
    }
}
