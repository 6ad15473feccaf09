/*
 * Byte flags in bits 0 to 2 for a V3 device response; None (0) sets no bit.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum DeviceResponseV3Flags : byte
    {
        None                = 0,
        IsSender            = 1 << 0,
        IsCommunicationDown = 1 << 1,
        IsLowBattery        = 1 << 2
    }
}
