/*
 * Sixteen-bit flags with two named bits, values 1 and 2; higher bits are unnamed.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum ServerSetValueFlags : ushort
    {
        StressXAssertControl = 1 << 0,
        GunAssertControl = 1 << 1
    }
}
