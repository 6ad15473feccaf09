using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Commands
{
    [ExcludeFromCodeCoverage]
    public class ServerChangeMode : TargetCommand
    {
        #region Constructors
        /// <summary>
        /// Uses the address "FFFFFFF" as a default destination.
        /// </summary>
        public ServerChangeMode(TargetMode mode) : this("FFFFFFF", mode)
        {
        }

        public ServerChangeMode(string destinationAddress, TargetMode mode) : base(destinationAddress, TargetMessageType.ClientAcknowledge)
        {
            Mode = mode;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Turn on IR emitter ability
        /// 51 turn on the target
        /// </summary>
        /// <remarks>
        /// For the Operation Mode, IR abilities are added as the last operational mode.
        /// </remarks>
        public TargetMode Mode { get; private set; }
        #endregion

        #region Public Methods
        protected override byte[] GetCommandData()
        {
            var data = new System.Collections.Generic.List<byte>();
            // The mode value itself is the command byte; no separate command code is sent.
            data.AddAsciiByte((byte)Mode);
            return data.ToArray();
        }
        #endregion
    }
}
