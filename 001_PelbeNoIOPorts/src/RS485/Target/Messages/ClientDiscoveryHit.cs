/*
 * Wraps a discovery-hit message from a target, passing its address and raw data to TargetMessage
 * with no further parsing.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Messages
{
    [ExcludeFromCodeCoverage]
    public class ClientDiscoveryHit : TargetMessage
    {
        public ClientDiscoveryHit(string sourceAddress, IList<byte> data) : base(TargetMessageType.ClientDiscoveryHit, sourceAddress, data)
        {
        }
    }
}
