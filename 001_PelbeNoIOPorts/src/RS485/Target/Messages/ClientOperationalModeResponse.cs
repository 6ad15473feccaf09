/*
 * Parses a target's operation mode reply into a SoftwareState, read from the data at offset 2.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Messages
{
    [ExcludeFromCodeCoverage]
    public class ClientOperationalModeResponse : TargetMessage
    {
        #region Private member declarations
        private const int StateDataPosition = 2;
        #endregion

        #region Constructors
        public ClientOperationalModeResponse(string sourceAddress, IList<byte> data) : base(TargetMessageType.ClientOperationalModeResponse, sourceAddress, data)
        {
            // The enum cast does no check, so a byte that matches no SoftwareState member still
            // becomes State without an error.
            State = (SoftwareState)data.ToByteFromAscii(StateDataPosition);
        }
        #endregion

        #region Public Properties

        public SoftwareState State { get; private set; }
        #endregion
    }
}
