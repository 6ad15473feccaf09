/*
 * Sends a ping to a target and expects a ClientPing back. The payload is the ping command code
 * followed by the count byte, and both are added with AddAsciiByte.
 */
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Commands
{
    [ExcludeFromCodeCoverage]
    public class ServerPing : TargetCommand
    {
        #region Constructors
        /// <summary>
        /// ClientPing answers each ping it receives with a count above zero by sending a new
        /// ServerPing with the count minus one. The two classes therefore keep exchanging pings
        /// until the count reaches zero.
        /// </summary>
        public ServerPing(string destinationAddress, byte pingCount) : base(destinationAddress, TargetMessageType.ClientPing)
        {
            PingCount = pingCount;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Amount of ping requests to send in response before stopping (0 continuous)
        /// </summary>
        public byte PingCount { get; private set; }
        #endregion

        #region Public Methods
        protected override byte[] GetCommandData()
        {
            var data = new System.Collections.Generic.List<byte>();
            data.AddAsciiByte((byte)TargetCommandType.ServerPing);
            data.AddAsciiByte(PingCount);
            return data.ToArray();
        }
        #endregion
    }
}
