/*
 * Parses a receive packet with a 16-bit source. Bytes 1–2 are the source, byte 3 is signal
 * strength and byte 4 is options, and everything from index 4 on is kept as Payload.
 */
using System;
using System.Linq;

namespace PelbeNo.IO.Ports
{
    public class RxXBeeFrame16BitAddress : BaseRxXBeeFrame
    {
        // API ID # 0x81 - Recieve Packet        
        public new const byte Id = 0x81;

        public RxXBeeFrame16BitAddress(byte[] bytes) : base(Id)
        {
            // Unlike the 64-bit frame, the dashes are kept, so source bytes 0x12,0x34 give
            // "12-34".
            Source = BitConverter.ToString(bytes, 1, 2);
            ReturnSingalStrengthIndicator = bytes[3];
            Options = bytes[4];
            Payload = bytes.Skip(4).ToArray();
        }

        public byte Options { get; private set; }
        public byte[] Payload { get; private set; }
        public byte ReturnSingalStrengthIndicator { get; private set; }
        public string Source { get; private set; }
    }
}
