using System;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [Flags]
    public enum ForceSyncFlags : byte
    {
        /// <summary>
        /// Without OverwriteCurrentSync, the flag value is None.
        /// </summary>
        None = 0,
        OverwriteCurrentSync = 1 << 0
    }
}
