/*
 * Holds only the Win32 overlapped-I/O flag, 0x40000000, for asynchronous handles.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    [Flags]
    public enum EFileAttributes : uint
    {
        Overlapped = 0x40000000
    }
}
