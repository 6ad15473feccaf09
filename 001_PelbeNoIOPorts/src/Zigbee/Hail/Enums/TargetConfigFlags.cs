/*
 * Sixteen-bit flags with two named bits, values 1 and 2.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum TargetConfigFlags : ushort
    {
        AcceptHitsFromUnknownSource = 1 << 0,
        ContinueAcceptingHits = 1 << 1,
    }
}
