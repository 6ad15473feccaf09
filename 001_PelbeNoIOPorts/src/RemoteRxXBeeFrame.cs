/*
 * Parses a remote AT command response. Byte 1 is the frame ID, bytes 2–9 and 10–11 are source
 * addresses as hex text without dashes, bytes 12–13 are the command, and byte 14 is the status.
 */
using System;
using System.Linq;

namespace PelbeNo.IO.Ports
{
    public class RemoteRxXBeeFrame : BaseRxXBeeFrame
    {
        // API ID # 151       
        public new const byte Id = 0x97;

        public RemoteRxXBeeFrame(byte[] bytes) : base(Id)
        {
            FrameId = bytes[1];
            // BitConverter.ToString yields text such as "0A-1B-..."; removing the dashes gives
            // "0A1B...", a 16-character string for the 8 bytes.
            LongSource = BitConverter.ToString(bytes, 2, 8).Replace("-", "");
            ShortSource = BitConverter.ToString(bytes, 10, 2).Replace("-", "");
            AtCommand = bytes.Skip(12).Take(2).ToArray();
            Status = bytes[14];           
        }

        public byte[] AtCommand { get; private set; }
        public byte FrameId { get; private set; }
        public string LongSource { get; private set; }
        public string ShortSource { get; private set; }
        public byte Status { get; private set; }        
    }
}
