/*
 * Base class for incoming infrared messages: it stores the packet type and the four data bytes the
 * factory cut from a frame; SourceAddress is always null.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Infrared.Enums;

namespace PelbeNo.IO.Ports.Infrared
{
    public abstract class InfraredMessage : ISerialMessage
    {
        protected InfraredMessage(InfraredPacketType infraredPacketType, IEnumerable<byte> data)
        {
            InfraredPacketType = infraredPacketType;
            Data = data;
        }

        #region ISerialMessage Members
        public string SourceAddress => null;
        public IEnumerable<byte> Data { get; private set; }
        public InfraredPacketType InfraredPacketType { get; private set; }
        #endregion
    }
}
