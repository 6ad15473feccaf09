/*
 * Acknowledgement reply from a target. It adds no fields of its own; it only fixes its id to
 * ClientAcknowledge and keeps the sender address and raw payload.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Messages
{
    public class ClientAcknowledge : TargetMessage
    {
        #region Constructors

        public ClientAcknowledge(string sourceAddress, IList<byte> data)
            : base(TargetMessageType.ClientAcknowledge, sourceAddress, data)
        {
        }
        #endregion
    }
}
