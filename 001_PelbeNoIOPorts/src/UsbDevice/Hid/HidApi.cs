/*
 * Declares the hid.dll functions for feature reports, preparsed data and capabilities, and caches
 * the system HID interface class GUID.
 */
using System;
using System.Runtime.InteropServices;

namespace PelbeNo.IO.Ports.UsbDevice.Hid
{
    public static class HidApi
    {
        
        /// <summary>
        /// SetLastError lets callers read the Win32 error code through Marshal.GetLastWin32Error
        /// after a failing call.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        private static extern void HidD_GetHidGuid(out Guid guid);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_SetFeature(IntPtr intPtr, ref byte buffer, int length);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetFeature(IntPtr intPtr, ref byte buffer, int length);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetPreparsedData(IntPtr intPtr, ref IntPtr preparsedIntPtr);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidP_GetCaps(IntPtr intPtr, ref Structures.Capabilities capabilities);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_FreePreparsedData(IntPtr intPtr);

        /// <summary>
        /// Guid.Empty marks the GUID as not yet fetched.
        /// </summary>
        private static Guid _hidGuid = Guid.Empty;

        public static Guid HidGuid
        {
            get
            {
                // The first read calls HidD_GetHidGuid and stores the result; later reads return
                // the stored GUID without calling hid.dll again.
                if (_hidGuid.Equals(Guid.Empty))
                {
                    HidD_GetHidGuid(out _hidGuid);
                }
                return _hidGuid;
            }
        }

    }
}
