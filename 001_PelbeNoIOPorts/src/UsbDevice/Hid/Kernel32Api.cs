/*
 * Exposes the Win32 CreateFileA call through P/Invoke, an invalid-handle value of -1, and a helper
 * that builds SecurityAttributes with inheritable handles and no security descriptor.
 */
using System;
using System.Runtime.InteropServices;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Hid.Structures;

namespace PelbeNo.IO.Ports.UsbDevice.Hid
{
    public static class Kernel32Api
    {
        public static IntPtr InvalidHandleValue = new IntPtr(-1);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern IntPtr CreateFileA(
            string filename,
            EFileAccess eFileAccess,
            EFileShare eFileShare,
            ref SecurityAttributes securityAttributes,
            EFileMode eFileMode,
            EFileAttributes eFileAttributes,
            IntPtr intPtr);

        public static SecurityAttributes BuildSecurityAttributes()
        {
            var result = new SecurityAttributes();
            result.InheritHandle = true;
            result.SecurityDescriptor = IntPtr.Zero;
            // Length is set to the struct's marshalled size, as the Win32 structure expects before
            // it is passed by ref.
            result.Length = Marshal.SizeOf(result);

            return result;
        }
    }
}
