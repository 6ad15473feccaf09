/*
 * Message 111: the sender's version, read as 4 ASCII characters from payload bytes 1–4.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelbeNo.IO.Ports.Zigbee.IrTactial;

namespace PelbeNo.IO.Ports.Zigbee.LegacyPg.Messages
{
    public class ClientVersionResponse : ZigbeeOldMessage
    {
        private const int VersionDataPosition = 1;

        public ClientVersionResponse(string sourceAddress, IEnumerable<byte> data) : base(111, sourceAddress, data)
        {
            // For example, a payload of type byte plus '1','.','0','2' gives "1.02". The factory
            // ensures at least 5 bytes.
            Version = Encoding.ASCII.GetString(data.ToArray(), VersionDataPosition, 4);
        }

        public string Version { get; private set; }
    }
}
