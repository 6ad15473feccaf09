/*
 * Int-sized flags whose values 1, 2 and 4 match DeviceResponseV3Flags' three bits.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum DeviceStatusFlag : int
    {
        IsSender = 1,
        CommmunicationError = 2,
        LowBattery = 4
    }
}
