/*
 * Identifies an armory device by id and up to four addresses and tests other devices against it.
 * IsMatch tries each identifier in turn, and any one agreeing is enough. The static check rejects
 * infrared and Zigbee ids that are empty or filled with placeholder characters.
 */
namespace TalroDor.Windows.ViewModels.EventArguments {
    using System;
    using TalroDor.Common.Interfaces;
    using global::PelbeNo.IO.Ports.UsbDevice;
    using global::PelbeNo.Common.Utility;

    public class ArmoryDeviceIdentity {

        #region Constructors and Destructors

        public ArmoryDeviceIdentity(IArmoryDevice armoryDevice) : this(armoryDevice.Id, armoryDevice.InfraredAddress, armoryDevice.ZigbeeAddress, armoryDevice.MacAddress, armoryDevice.Rs485Address) { }

        public ArmoryDeviceIdentity(Guid id, string infraredAddress = null, string zigbeeAddress = null, string macAddress = null, string rs485Address = null ) {
            _id = id;
            _infraredAddress = infraredAddress;
            _macAddress = macAddress;
            _rs485Address = rs485Address;
            _zigbeeAddress = zigbeeAddress;
        }

        #endregion

        #region Methods

        /// <summary>
        /// True when at least one of the two ids is usable. An infrared id of eight '0' characters,
        /// or a Zigbee id of sixteen '0' or 'f' characters, counts as unusable.
        /// </summary>
        public static bool HasValidIdentityAddresses(IUsbArmoryDevice usbArmoryDevice) {
            return IsInfraredAddressValid(usbArmoryDevice.ShortRangeRadioFrequencyId) || IsZigbeeAddressValid(usbArmoryDevice.ZigbeeId);
        }

        /// <summary>
        /// Checks the id first, then the Zigbee, infrared, MAC, and RS-485 addresses, stopping at
        /// the first agreement. Address comparison ignores case, so "00AB" matches "00ab".
        /// </summary>
        public bool IsMatch(IArmoryDevice armoryDevice) {
            var isMatch = !(this._id.IsEmpty()) && this._id.Equals(armoryDevice.Id);
            if (!isMatch)
                isMatch = AddressesAreNotNullEmptyAndEqual(_zigbeeAddress, armoryDevice.ZigbeeAddress);
            if (!isMatch)
                isMatch = AddressesAreNotNullEmptyAndEqual(_infraredAddress, armoryDevice.InfraredAddress);
            if (!isMatch)
                isMatch = AddressesAreNotNullEmptyAndEqual(_macAddress, armoryDevice.MacAddress);
            if (!isMatch)
                isMatch = AddressesAreNotNullEmptyAndEqual(_rs485Address, armoryDevice.Rs485Address);
            return isMatch;
        }

        private static bool AddressesAreNotNullEmptyAndEqual(string addressOne, string addressTwo) {
            // An empty or null value on either side never matches, so identities built with
            // missing addresses cannot match through those addresses.
            return !string.IsNullOrEmpty(addressOne) && !string.IsNullOrEmpty(addressTwo) && addressOne.Equals(addressTwo, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsInfraredAddressValid(string address) {
            return !string.IsNullOrEmpty(address) && !InfraredAddressAllZeros.Equals(address, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsZigbeeAddressValid(string address) {
            return !string.IsNullOrEmpty(address)
                && !ZigbeeAllZeros.Equals(address, StringComparison.OrdinalIgnoreCase)
                && !ZigbeeAllFs.Equals(address, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Fields

        private const int InfraredAddressLength = 8;

        private const int ZigbeeAddressLength = 16;

        private readonly string _infraredAddress;

        private readonly string _macAddress;

        private readonly string _rs485Address;

        private readonly string _zigbeeAddress;
        private Guid _id;
        /// <summary>
        /// These sentinels are compared case-insensitively, so an upper-case all-F Zigbee id is
        /// also rejected.
        /// </summary>
        private static readonly string InfraredAddressAllZeros = new string('0', InfraredAddressLength);
        private static readonly string ZigbeeAllFs = new string('f', ZigbeeAddressLength);
        private static readonly string ZigbeeAllZeros = new string('0', ZigbeeAddressLength);

        #endregion
    }
}
