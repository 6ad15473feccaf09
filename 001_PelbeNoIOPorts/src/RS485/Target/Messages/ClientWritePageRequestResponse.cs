/*
 * Reply to a page-write request. The constructor reads one value at payload position 2, right
 * after the message id, and casts it to PageWriteResponse.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Messages
{
    public class ClientWritePageRequestResponse : TargetMessage
    {
        #region Constructors

        public ClientWritePageRequestResponse(string sourceAddress, IList<byte> data)
            : base(TargetMessageType.ClientWritePageRequestResponse, sourceAddress, data)
        {
            WriteResponse = (PageWriteResponse)data.ToByteFromAscii(WriteResponseDataPosition);
        }

        #endregion

        #region Consts

        private const int WriteResponseDataPosition = PacketDataStartingPosition;

        #endregion

        #region Receipiver Properties

        public PageWriteResponse WriteResponse { get; set; }

        /// <summary>
        /// True only for PageWriteResponse.Success. Any other code, including a value the enum does
        /// not name, counts as failure.
        /// </summary>
        public bool Success => WriteResponse == PageWriteResponse.Success;

        #endregion
    }
}
