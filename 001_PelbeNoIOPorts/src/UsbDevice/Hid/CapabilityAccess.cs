/*
 * Wraps the preparsed HID data of an open device handle. The constructor fetches it from hid.dll
 * and throws ArgumentException if that fails, and HidP_GetCaps reads capabilities from it. Dispose
 * frees it under a lock and ignores repeat calls.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.Hid
{
    public class CapabilityAccess : IDisposable
    {

        private readonly IntPtr _intPtr;
        private bool _disposed = false; 
 
        public CapabilityAccess(IntPtr deviceHandle)
        {
            if (!HidApi.HidD_GetPreparsedData(deviceHandle, ref _intPtr))
            {
                throw new ArgumentException();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool HidP_GetCaps(ref Structures.Capabilities hidpCaps)
        {
            return HidApi.HidP_GetCaps(_intPtr, ref hidpCaps);
        }

        private void Dispose(bool disposing)
        {
            lock (this)
            {
                if (_disposed) return;

                // The data is freed only on the explicit Dispose path; with disposing false the
                // object is just marked disposed.
                if (disposing && !HidApi.HidD_FreePreparsedData(_intPtr))
                {
                    throw new ArgumentException();
                }

                _disposed = true;
            }
        }
    }
}
