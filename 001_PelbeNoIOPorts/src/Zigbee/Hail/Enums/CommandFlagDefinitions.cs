/*
 * Sixteen-bit flag set that names bits 0 to 2; higher bits have no names.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum CommandFlagDefinitions : ushort
    {
        ContinueThroughDeath = 1 << 0,
        ContinueOnRespawn = 1 << 1,
        ProximityUnlockH = 1 << 2,
    }
}
