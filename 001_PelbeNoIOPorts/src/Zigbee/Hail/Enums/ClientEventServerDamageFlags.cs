/*
 * A one-byte flag set whose only defined bit, Dead, is 1.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum ClientEventServerDamageFlags : byte
    {
        Dead = 1
    }
}
