/*
 * Parses a receive packet with a 64-bit source. Bytes 1–8 become a 16-character hex address, byte
 * 9 is signal strength, byte 10 is options, and bytes 11 onward are the payload the manager passes
 * to the hail message builder.
 */
using System;
using System.Linq;
using PelbeNo.IO.Ports.Zigbee.Hail;

namespace PelbeNo.IO.Ports
{
    public class RxXBeeFrame64BitAddress : BaseRxXBeeFrame
    {
        // API ID # 0x80 - Zigbee ZRX               
        public new const byte Id = 0x80;

        public RxXBeeFrame64BitAddress(byte[] bytes) : base(Id)
        {
            Source = BitConverter.ToString(bytes, 1, 8).Replace("-", "");
            ReturnSingalStrengthIndicator = bytes[9];
            Options = bytes[10];
            // For a 15-byte frame the payload is bytes 11–14, four bytes; an 11-byte frame gives
            // an empty payload.
            Payload = bytes.Skip(11).ToArray();
        }

        public byte Options { get; private set; }
        public byte[] Payload { get; private set; }
        public byte ReturnSingalStrengthIndicator { get; private set; }
        public string Source { get; private set; }

        
    }
}
