/*
 * Builds a reset request for one device, with no packet flags set and a single caller-supplied
 * 32-bit parameter as its whole payload.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerResetRequest : ZigbeeHailCommand
    {
        private uint Parameter;

        public ServerResetRequest(string destinationAddress, uint parameter) : base(HailCommandType.ResetRequest, HailPacketFlags.None, destinationAddress)
        {
            Parameter = parameter;
        }

        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>();
            // The payload is just the parameter's bytes as the GetBytes extension produces them;
            // nothing comes before or after them.
            bytes.AddRange(Parameter.GetBytes());
            return bytes.ToArray();
        }
    }
}
