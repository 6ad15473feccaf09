/*
 * Win32 share-mode bits; ReadOrWrite 3 is Read 1 plus Write 2, with Delete excluded.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    [Flags]
    public enum EFileShare : uint
    {
        None = 0x00000000,
        Read = 0x00000001,
        Write = 0x00000002,
        Delete = 0x00000004,
        ReadOrWrite = 0x00000003
    }
}
