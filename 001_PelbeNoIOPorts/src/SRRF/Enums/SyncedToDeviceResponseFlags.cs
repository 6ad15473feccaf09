using System;

namespace PelbeNo.IO.Ports.SRRF.Enums
{
    /// <summary>
    /// The two bits are independent, so a response may carry neither, either or both.
    /// </summary>
    [Flags]
    public enum SyncedToDeviceResponseFlags : ushort
    {
        /// <summary>
        /// The host is synced with the device.
        /// </summary>
        HostSynced = 0x0001,

        /// <summary>
        /// The vest adapter third party.
        /// </summary>
        VestAdapterThirdParty = 0x0002
    }
}
