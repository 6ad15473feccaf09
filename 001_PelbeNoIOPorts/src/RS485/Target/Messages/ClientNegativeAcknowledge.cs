/*
 * Wraps a negative acknowledge from a target, passing its address and raw data to TargetMessage
 * with no parsing of its own.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Messages
{
    [ExcludeFromCodeCoverage]
    public class ClientNegativeAcknowledge : TargetMessage
    {
        public ClientNegativeAcknowledge(string sourceAddress, IList<byte> data) : base(TargetMessageType.ClientNegativeAcknowledge, sourceAddress, data)
        {
        }
    }
}
