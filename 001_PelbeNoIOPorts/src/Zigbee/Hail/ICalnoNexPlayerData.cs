/*
 * Extends IDeviceData with a read-only Zigbee address held as a string.
 */
using System;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    public interface ICalnoNexPlayerData : IDeviceData
    {
        String ZigbeeAddress { get; }
    }
}
