/*
 * Builds the image frame-check-sequence response sent to a fixed destination address; its payload
 * is the base command bytes followed by the 32-bit check value.
 */
using PelbeNo.IO.Ports.Zigbee.LegacyPg.Enums;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.LegacyPg.Commands
{
    public class ServerImageFrameCheckSequenceResponse : ZigbeeOldCommand
    {
        public ServerImageFrameCheckSequenceResponse(uint frameCheckSequence, ISerialPortCommunicator communicator)
            : base((byte) PgCommandType.ServerImageFrameCheckSequenceResponse, "000000000000FFFF", communicator)
        {
            FrameCheckSequence = frameCheckSequence;
        }

        private uint FrameCheckSequence { get; set; }

        protected override byte[] GetData()
        {
            // The base bytes come first, so the command header comes before the appended value;
            // the byte order is whatever EndianBitExtensions.GetBytes produces.
            var bytes = base.GetData().ToList();
            bytes.AddRange(EndianBitExtensions.GetBytes(FrameCheckSequence));
            return bytes.ToArray();
        }
    }
}
