/*
 * A byte flag set with a single defined bit, Beep, equal to 1.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum DominationBucketConfigFlags : byte
    {
        Beep = 1
    }
}
