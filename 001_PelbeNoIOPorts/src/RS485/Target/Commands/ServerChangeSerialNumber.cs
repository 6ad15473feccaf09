/*
 * Builds a command that gives a target a new serial string. The payload is the change-serial
 * command code followed by the serial text.
 */
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Commands
{
    [ExcludeFromCodeCoverage]
    public class ServerChangeSerialNumber : TargetCommand
    {
        #region Constructors
        /// <summary>
        /// A ClientAcknowledge is the reply this command expects.
        /// </summary>
        public ServerChangeSerialNumber(string destinationAddress, string newSerial) : base(destinationAddress, TargetMessageType.ClientAcknowledge)
        {
            NewSerial = newSerial;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// ASCII bootloader message channel ID if change serial number
        /// </summary>
        public string NewSerial { get; private set; }
        #endregion

        #region Public Methods
        protected override byte[] GetCommandData()
        {
            var data = new System.Collections.Generic.List<byte>();
            data.AddAsciiByte((byte)TargetCommandType.ServerChangeSerialNumber);
            // The serial goes in as its raw ASCII bytes through AddRange, not through AddAsciiByte
            // like the command code above. Its share of the payload therefore follows the string
            // length.
            data.AddRange(NewSerial.GetBytes(PelbeNo.Common.Enums.StringEncoding.ASCII));
            return data.ToArray();
        }
        #endregion
    }
}
