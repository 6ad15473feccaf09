using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Commands
{
    [ExcludeFromCodeCoverage]
    public class ServerReset : TargetCommand
    {
        #region Constructors
        /// <summary>
        /// The target acknowledges with ServerAcknowledge, then enters the requested software
        /// state.
        /// </summary>
        public ServerReset(string destinationAddress, SoftwareState softwareState) : base(destinationAddress, TargetMessageType.ClientAcknowledge)
        {
            SoftwareState = softwareState;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The mode to enter upon a reset command (0xFF)
        /// Not a target mode (keep as is), Application Software Mode (SRRF), Bootloader Software Mode (Upgrade)
        /// </summary>
        public SoftwareState SoftwareState { get; private set; }
        #endregion

        #region Public Methods
        protected override byte[] GetCommandData()
        {
            var data = new System.Collections.Generic.List<byte>();
            data.AddAsciiByte((byte)TargetCommandType.ServerReset);
            // The state byte follows the Reset code and is ASCII-coded like it.
            data.AddAsciiByte((byte)SoftwareState);
            return data.ToArray();
        }
        #endregion
    }
}
