/*
 * Parses a ping from a target and also answers it, as a side effect of construction.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Commands;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Messages
{
    [ExcludeFromCodeCoverage]
    public class ClientPing : TargetMessage
    {
        #region Private member declarations
        private const int PingCountDataPosition = 2;
        #endregion

        #region Constructors
        public ClientPing(string sourceAddress, IList<byte> data) : base(TargetMessageType.ClientPing, sourceAddress, data)
        {
            PingCount = data.ToByteFromAscii(PingCountDataPosition);
            // A count above zero is sent back to the source minus one; for example, 3 becomes a
            // ServerPing of 2. A count of zero ends the exchange with no reply. This check also
            // keeps the byte subtraction from wrapping to 255.
            if (PingCount > 0)
            {
                ServerPing response = new ServerPing(sourceAddress, (byte)(PingCount - 1));
                response.Send();
            }
        }
        #endregion

        #region Public Properties

        public byte PingCount { get; set; }
        #endregion
    }
}
