/*
 * Base for replies from RS-485 targets. It stores the TargetMessageType as the message's byte id.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target
{
    public abstract class TargetMessage : RS485Message
    {
        #region Constructors

        protected TargetMessage(TargetMessageType message, string sourceAddress, IList<byte> data)
            : base((byte)message, sourceAddress, data)
        {
        }
        #endregion

        #region Consts

        /// <summary>
        /// Payload fields start at index 2 because the first two payload bytes hold the message id
        /// that TargetMessageFactory reads.
        /// </summary>
        protected const int PacketDataStartingPosition = 2;

        #endregion
    }
}
