/*
 * Command setting the periodic status value; every instance targets the fixed address
 * 000000000000FFFF.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerSetStatusRate : ZigbeeOldCommand
    {
        public ServerSetStatusRate(short periodicStatus) : base((int)IrTacticalCommandType.ServerSetStatusRate, "000000000000FFFF")
        {
            PeriodicStatus = periodicStatus;
        }

        private short PeriodicStatus { get; set; }


        protected override byte[] GetData()
        {
            // Payload is the Id byte followed by the PeriodicStatus bytes.
            var data = new List<byte> { Id };
            data.AddRange(PeriodicStatus.GetBytes());
            return data.ToArray();
        }
    }
}
