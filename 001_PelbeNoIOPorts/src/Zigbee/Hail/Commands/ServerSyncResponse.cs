/*
 * Builds an accepting sync response: the Accept byte followed by the fixed DeviceType value. It
 * holds no state and sets no flags.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerSyncResponse : ZigbeeHailCommand
    {
        private const byte Accept = 1;
        private static short DeviceType { get { return 0x000D; } }
        /// <summary>
        /// The parameterless form sends the response to BroadcastAddress.
        /// </summary>
        public ServerSyncResponse() : this(BroadcastAddress) { }
        public ServerSyncResponse(string destinationAddress)
            : base(HailCommandType.ServerSyncResponse, HailPacketFlags.None, destinationAddress)
        {
                        
        }
        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>{Accept};
            bytes.AddRange(DeviceType.GetBytes());            
            return bytes.ToArray();
        }
    }
}
