/*
 * OpenExisting is 3, the same value as ECreationDisposition.OpenExisting.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    [Flags]
    public enum EFileMode : uint
    {
        OpenExisting = 3
    }
}
