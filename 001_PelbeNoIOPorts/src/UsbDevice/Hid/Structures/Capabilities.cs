using System.Runtime.InteropServices;

namespace PelbeNo.IO.Ports.UsbDevice.Hid.Structures
{
    /// <summary>
    /// Device capabilities.
    /// </summary>
    public struct Capabilities
    {
        #region Fields

        /// <summary>
        /// The usage
        /// </summary>
        public short Usage;

        /// <summary>
        /// The usage page
        /// </summary>
        public short UsagePage;

        /// <summary>
        /// The input report byte length
        /// </summary>
        public ushort InputReportByteLength;

        /// <summary>
        /// The output report byte length
        /// </summary>
        public ushort OutputReportByteLength;

        /// <summary>
        /// The feature report byte length
        /// </summary>
        public ushort FeatureReportByteLength;

        /// <summary>
        /// The reserved
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
        public ushort[] Reserved;

        /// <summary>
        /// The number link collection nodes
        /// </summary>
        public ushort NumberLinkCollectionNodes;

        /// <summary>
        /// The number input button caps
        /// </summary>
        public ushort NumberInputButtonCaps;

        /// <summary>
        /// The number input value caps
        /// </summary>
        public ushort NumberInputValueCaps;

        /// <summary>
        /// The number input data indices
        /// </summary>
        public ushort NumberInputDataIndices;

        /// <summary>
        /// The number output button caps
        /// </summary>
        public ushort NumberOutputButtonCaps;

        /// <summary>
        /// The number output value caps
        /// </summary>
        public ushort NumberOutputValueCaps;

        /// <summary>
        /// The number output data indices
        /// </summary>
        public ushort NumberOutputDataIndices;

        /// <summary>
        /// The number feature button caps
        /// </summary>
        public ushort NumberFeatureButtonCaps;

        /// <summary>
        /// The number feature value caps
        /// </summary>
        public ushort NumberFeatureValueCaps;

        /// <summary>
        /// The number feature data indices
        /// </summary>
        public ushort NumberFeatureDataIndices;

        #endregion
    }
}
