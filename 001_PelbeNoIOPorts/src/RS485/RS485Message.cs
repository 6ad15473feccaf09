/*
 * Holds one decoded RS-485 frame: its message id, the sender's address and the payload bytes. The
 * constructor stores the payload reference as passed, without copying or checking it.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.RS485
{
    public  class RS485Message : ISerialMessage
    {
        #region Constructors

        public RS485Message(byte id, string sourceAddress, IList<byte> data)
        {
            Id = id;
            SourceAddress = sourceAddress;
            Data = data;
        }

        #endregion

        #region Receiver Properties

        public string SourceAddress { get; set; }

        /// <summary>
        /// The id can only be set through the constructor. Target messages put their
        /// TargetMessageType byte here.
        /// </summary>
        public byte Id { get; private set; }

        public IEnumerable<byte> Data { get; set; }

        #endregion
    }
}
