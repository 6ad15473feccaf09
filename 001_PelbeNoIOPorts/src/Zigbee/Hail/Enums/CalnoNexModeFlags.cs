/*
 * Byte-sized mode flags using bits 0 to 3; Nothing (0) means no mode is enabled.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum CalnoNexModeFlags : byte
    {
        Nothing = 0,
        DisplayAsMedicEnabled = 1 << 0,
        RespawnBoxEnabled = 1 << 1,
        MachineGunsEnabled = 1 << 2,
        IrAutoShootEnabled = 1 << 3
    }
}
