/*
 * Byte flag sets for status replies. The first uses bits 0 to 5 and the V3 set only bits 0 and 1,
 * with InGame as bit 0 in both.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum StatusResponseFlags : byte
    {
        InGame = 1 << 0,
        SyncedHeadbandComsDown = 1 << 1,
        SyncedBandolierComsDown = 1 << 2,
        HostLowBattery = 1 << 3,
        HeadbandLowBattery = 1 << 4,
        BandolierLowBattery = 1 << 5
    }

    [Flags]
    public enum StatusResponseV3Flags : byte
    {
        None = 0,
        InGame = 1 << 0,
        IsSyncedToIce = 1 << 1
    }
}
