/*
 * Tells a target to load its application. The payload is only the load-application command code,
 * and a ClientAcknowledge is the expected reply.
 */
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Commands
{
    [ExcludeFromCodeCoverage]
    public class ServerLoadApplication : TargetCommand
    {
        #region Constructors
        public ServerLoadApplication(string destinationAddress) : base(destinationAddress, TargetMessageType.ClientAcknowledge)
        {
        }
        #endregion

        #region Public Methods
        protected override byte[] GetCommandData()
        {
            var data = new System.Collections.Generic.List<byte>();
            data.AddAsciiByte((byte)TargetCommandType.ServerLoadApplication);
            return data.ToArray();
        }
        #endregion
    }
}
