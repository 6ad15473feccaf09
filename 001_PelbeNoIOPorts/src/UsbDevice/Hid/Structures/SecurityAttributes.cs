using System;

namespace PelbeNo.IO.Ports.UsbDevice.Hid.Structures
{
    /// <summary>
    /// Security attributes.
    /// </summary>
    public struct SecurityAttributes
    {
        #region Fields

        /// <summary>
        /// The length
        /// </summary>
        public int Length;

        /// <summary>
        /// The security descriptor
        /// </summary>
        public IntPtr SecurityDescriptor;

        /// <summary>
        /// The inherit handle
        /// </summary>
        public bool InheritHandle;

        #endregion
    }
}
