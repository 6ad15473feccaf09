/*
 * Builds the payload for an acknowledge sent to a target: one entry holding the ServerAcknowledge
 * command code, added through AddAsciiByte.
 */
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Commands
{
    [ExcludeFromCodeCoverage]
    public class ServerAcknowledge : TargetCommand
    {
        #region Constructors
        /// <summary>
        /// Only the address goes to the base, so unlike most commands here no response message type
        /// is given.
        /// </summary>
        public ServerAcknowledge(string destinationAddress) : base(destinationAddress)
        {
        }
        #endregion

        #region Public Methods
        protected override byte[] GetCommandData()
        {
            var data = new System.Collections.Generic.List<byte>();
            data.AddAsciiByte((byte)TargetCommandType.ServerAcknowledge);
            return data.ToArray();
        }
        #endregion
    }
}
