/*
 * Asks a target for its hit information. The payload is only the get-hit-information command code,
 * and the reply type expected is ClientHitInformationResponse.
 */
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Commands
{
    [ExcludeFromCodeCoverage]
    public class ServerHitInformationRequest : TargetCommand
    {
        #region Constructors
        public ServerHitInformationRequest(string destinationAddress) : base(destinationAddress, TargetMessageType.ClientHitInformationResponse)
        {
        }
        #endregion

        #region Public Methods
        protected override byte[] GetCommandData()
        {
            var data = new System.Collections.Generic.List<byte>();
            // No parameters follow the command code.
            data.AddAsciiByte((byte)TargetCommandType.ServerGetHitInformation);
            return data.ToArray();
        }
        #endregion
    }
}
