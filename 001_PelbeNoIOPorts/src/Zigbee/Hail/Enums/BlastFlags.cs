/*
 * Bit flags stored in a byte; HOOTER is another name for UseSiren, value 2.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum BlastFlags : byte
    {
        ArmBeep = 1,
        UseSiren = 2,
        CanDisarm = 4,
        CanDisarmAnyPhase = 8,
        HOOTER = UseSiren
    }
}
