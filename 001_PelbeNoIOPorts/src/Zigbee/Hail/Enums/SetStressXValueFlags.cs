/*
 * Byte flags whose one bit, AssertControl (1), matches ServerSetValueFlags.StressXAssertControl.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum SetStressXValueFlags : byte
    {
        AssertControl = 1 << 0
    }
}
