/*
 * Command asking one address for its shot count in a given device slot.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerShotsFiredRequest : ZigbeeOldCommand
    {
        public ServerShotsFiredRequest(string destinationAddress, int deviceSlot) : base((int)IrTacticalCommandType.ServerShotsFiredRequest, destinationAddress)
        {
            // Casting an int to an enum does not check it against the defined members, so any
            // value passes through.
            DeviceSlot = (DeviceSlot)deviceSlot;
        }
        private DeviceSlot DeviceSlot { get; set; }

        protected override byte[] GetData()
        {
            var data = new List<byte> { Id };
            // Sent as int bytes, so the slot takes the width of an int rather than a short.
            data.AddRange(((int)DeviceSlot).GetBytes());
            return data.ToArray();
        }
    }
}
