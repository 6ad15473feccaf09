/*
 * A 16-bit flag set with one named bit, bit 0, RespawnDisabled.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum ServerKillFlags : ushort
    {
        RespawnDisabled = 1 << 0
    }
}
