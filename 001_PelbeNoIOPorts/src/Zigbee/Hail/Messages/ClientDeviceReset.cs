/*
 * Decodes a reset report attributed to a rack server device, taking its fault code only when the
 * payload length allows it.
 */
using System.Collections.Generic;
using System.IO;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientDeviceReset : BaseDeviceZigbeeHailMessage
    {
        public uint FaultCode;

        public ClientDeviceReset(string sourceAddress, List<byte> data) : base(HailMessageType.ClientDeviceReset, sourceAddress, data, DeviceType.RackServer)
        {
            // A 13-byte message carries a 4-byte fault code at offset 5, read from a stream over
            // bytes 5 to 12. A 9-byte message carries none and gets 0, and any other length also
            // leaves FaultCode at its default of 0.
            if (data.Count == 13)
            {
                var stream = new MemoryStream(data.ToArray(), 5, data.Count - 5);
                var reader = new BinaryReader(stream);

                FaultCode = reader.ReadUInt32_BE();
            }
            else if (data.Count == 9)
            {
                FaultCode = 0;
            }
        }

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
