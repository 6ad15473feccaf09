/*
 * A byte flag set whose one named bit, bit 0, is AllowGunUsage.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum LobbyUsageFlags : byte
    {
        AllowGunUsage = 1 << 0,
    }
}
