/*
 * Parses a local AT command response: frame ID, a two-character ASCII command name from bytes 2–3,
 * status at byte 4, and any trailing bytes as Value. ComPort is the only settable member, and it
 * is not filled in here.
 */
using System.Linq;
using System.Text;

namespace PelbeNo.IO.Ports
{
    public class RxXBeeFrameAtCommandResponse : BaseRxXBeeFrame
    {
        // API ID # 136 - Recieve AT Response       
        public new const byte Id = 0x88;

        public RxXBeeFrameAtCommandResponse(byte[] bytes) : base(Id)
        {
            FrameId = bytes[1];
            Command = Encoding.ASCII.GetString(bytes.Skip(2).Take(2).ToArray());
            Status = bytes[4];
            // if we've got more data pack it up.
            if (bytes.Length > 4)
            {
                // At the 5 bytes Factory requires, Value is an empty array; each extra byte adds
                // one element.
                Value = bytes.Skip(5).ToArray();
            }
        }

        public byte FrameId { get; }
        public string Command { get; }
        public byte Status { get; }
        public string ComPort { get; set; }
        public byte[] Value { get; private set; }
    }
}
