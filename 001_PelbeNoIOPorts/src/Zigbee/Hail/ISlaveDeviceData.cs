/*
 * Read-only id, device type and sender flag for one slave device.
 */
using System;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    public interface ISlaveDeviceData
    {
        uint DeviceId { get; }
        DeviceType DeviceType { get; }
        Boolean IsSender { get; }

    }
}
