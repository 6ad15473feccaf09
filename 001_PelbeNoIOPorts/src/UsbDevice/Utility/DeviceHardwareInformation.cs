/*
 * Holds the device ID and COM port of one device and, when constructed, reads the vendor ID, the
 * product ID and sometimes a serial number out of the device ID text. IsComDevice is true only
 * when a non-empty COM port string was given.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class DeviceHardwareInformation : IDeviceHardwareInformation
    {
        public DeviceHardwareInformation(string deviceId, string comPort)
        {
            ComPort = comPort;
            DeviceId = deviceId;
            ParseOutVendorAndProductId(deviceId);
        }

        public string ComPort { get; private set; }
        public string VendorId { get; private set; }
        public string ProductId { get; private set; }
        public string SerialNumber { get; private set; }
        public string DeviceId { get; private set; }

        public bool IsComDevice
        {
            get { return !string.IsNullOrEmpty(ComPort); }
        }

        private void ParseOutVendorAndProductId(string deviceId)
        {
            // Only an ID with exactly three backslash-separated segments is parsed, and only its
            // middle segment is used; otherwise the three derived properties stay null.
            string[] comLegacyParts = deviceId.Split(new[] {@"\"}, StringSplitOptions.None);
            if (comLegacyParts.Length == 3)
            {
                string[] vendorParts = comLegacyParts[1].Split('+');
                if (vendorParts.Length == 3)
                {
                    // This keeps the text after the first underscore, so "VID_1234" gives "1234";
                    // with no underscore IndexOf returns -1 and the whole segment is kept.
                    VendorId = vendorParts[0].Substring(vendorParts[0].IndexOf('_') + 1);
                    ProductId = vendorParts[1].Substring(vendorParts[1].IndexOf('_') + 1);
                    SerialNumber = vendorParts[2];
                }

                // This second check is independent of the '+' form, so when a segment matches both
                // forms the '&' result sets the vendor and product IDs last.
                vendorParts = comLegacyParts[1].Split('&');
                if (vendorParts.Length == 2)
                {
                    VendorId = vendorParts[0].Substring(vendorParts[0].IndexOf('_') + 1);
                    ProductId = vendorParts[1].Substring(vendorParts[1].IndexOf('_') + 1);
                }
            }
        }
    }
}
