/*
 * Byte flags in bits 0 to 2; no None value is defined.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum HailBeepFlags : byte
    {
        Flash = 1,
        FlashSlave = 2,
        BeepSlave = 4
    }
}
