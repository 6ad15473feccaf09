/*
 * Win32 generic access bits; GenericReadOrWrite 0xC0000000 is GenericRead 0x80000000 plus
 * GenericWrite 0x40000000.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    [Flags]
    public enum EFileAccess : uint
    {
        GenericNoAccess = 0x00000000,
        GenericRead = 0x80000000,
        GenericWrite = 0x40000000,
        GenericReadOrWrite = 0xC0000000
    }
}
