using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum IrTacticalGameFlags : byte
    {
        Nothing = 0,
        /// <summary>
        /// Bits 1 and 2 have the same meaning as RespawnBoxEnabled and MachineGunsEnabled in
        /// GameInformationFlags and CalnoNexModeFlags.
        /// </summary>
        FriendlyFireOn = 1 << 0,
        RespawnBoxEnabled = 1 << 1,
        MachineGunsEnabled = 1 << 2,
        IrAutoShootEnabled = 1 << 3,
        TargetModeEnabled = 1 << 4
    }
}
