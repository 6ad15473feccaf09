/*
 * Builds HID feature reports and sends them to an open device handle. Each static builder makes
 * zeroed get and set buffers of the given report length and fills a few leading bytes of the set
 * buffer. Execute then sets the feature, clears the set buffer and reads a feature report back
 * into the get buffer; a false result from either native call throws ArgumentException.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.Hid
{
    public class FeatureAccess
    {
        private readonly byte[] _getBytes;
        private readonly int _length;
        private readonly byte[] _setBytes;

        private FeatureAccess(int length)
        {
            _length = length;
            _getBytes = new byte[length];
            _setBytes = new byte[length];
        }

        public static FeatureAccess BuilChangeToHid(int length)
        {
            var featureAccess = new FeatureAccess(length);

            // Byte 0 stays zero and the builders write from index 1, so length must be at least 4
            // here (5 for the keyboard builder, 3 for reset) or these writes throw
            // IndexOutOfRangeException.
            featureAccess._setBytes[1] = 0x01;
            featureAccess._setBytes[2] = 0x02;
            featureAccess._setBytes[3] = 0x10; //mode hid

            return featureAccess;
        }

        public static FeatureAccess BuilChangeToKeyboard(int length)
        {
            var featureAccess = new FeatureAccess(length);

            featureAccess._setBytes[1] = 0x01;
            featureAccess._setBytes[2] = 0x02;
            featureAccess._setBytes[3] = 0x10; //mode hid
            featureAccess._setBytes[4] = 0x01; // format keyboard

            return featureAccess;
        }

        /// <summary>
        /// command to wake the device from bootload mode.  This will cause the device to re-enumerate.
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public static FeatureAccess BuildReset(int length)
        {
            var featureAccess = new FeatureAccess(length);

            featureAccess._setBytes[1] = 0x02;

            return featureAccess;
        }

        public void Execute(IntPtr intPtr)
        {
            // Passing element 0 by ref hands the native call the start of the buffer, with _length
            // as its size.
            if (!HidApi.HidD_SetFeature(intPtr, ref _setBytes[0], _length))
                throw new ArgumentException();

            //RESET BYTES
            for (int i = 0; i < _setBytes.Length; i++)
                _setBytes[i] = 0;

            if (!HidApi.HidD_GetFeature(intPtr, ref _getBytes[0], _length))
                throw new ArgumentException();
        }
    }
}
