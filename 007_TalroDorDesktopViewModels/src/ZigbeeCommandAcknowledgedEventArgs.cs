/*
 * Event data for an acknowledged Zigbee hail command; it exposes the destination address, read
 * from the wrapped command on each access.
 */
using System;
using PelbeNo.IO.Ports.Zigbee.Hail;

namespace TalroDor.Desktop.ViewModels
{
    public class ZigbeeCommandAcknowledgedEventArgs : EventArgs
    {
        private readonly ZigbeeHailCommand _zigbeeHailCommand;

        public ZigbeeCommandAcknowledgedEventArgs(ZigbeeHailCommand zigbeeHailCommand)
        {
            _zigbeeHailCommand = zigbeeHailCommand;
        }

        public string ZigbeeAddress => _zigbeeHailCommand.DestinationAddress;
    }
}
