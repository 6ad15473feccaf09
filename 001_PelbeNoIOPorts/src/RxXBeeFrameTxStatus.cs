/*
 * Holds a transmit status frame's frame ID and status byte. One constructor takes them directly;
 * the other reads bytes 1 and 2 of a received frame and so needs at least three bytes.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.Utility;

namespace PelbeNo.IO.Ports
{
    public class RxXBeeFrameTxStatus : BaseRxXBeeFrame
    {
        // API ID # 137 - Recieve TX Status   
        public new const byte Id = 0x89;

        public RxXBeeFrameTxStatus(byte frameId, byte status) : base(Id)
        {
            FrameId = frameId;
            Status = status;
        }

        public RxXBeeFrameTxStatus(IReadOnlyList<byte> bytes) :
            this(bytes[1], bytes[2])
        {
        }

        public byte FrameId { get; }
        public byte Status { get; }
    }
}
