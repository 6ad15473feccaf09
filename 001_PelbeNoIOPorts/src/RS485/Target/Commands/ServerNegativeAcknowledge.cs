/*
 * Builds the payload for a negative acknowledge sent to a target: one entry holding the
 * ServerNegativeAcknowledge command code.
 */
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Commands
{
    [ExcludeFromCodeCoverage]
    public class ServerNegativeAcknowledge : TargetCommand
    {
        #region Constructors
        /// <summary>
        /// Only the address goes to the base, so no response message type is given.
        /// </summary>
        public ServerNegativeAcknowledge(string destinationAddress) : base(destinationAddress)
        {
        }
        #endregion

        #region Public Methods
        protected override byte[] GetCommandData()
        {
            var data = new System.Collections.Generic.List<byte>();
            data.AddAsciiByte((byte)TargetCommandType.ServerNegativeAcknowledge);
            return data.ToArray();
        }
        #endregion
    }
}
