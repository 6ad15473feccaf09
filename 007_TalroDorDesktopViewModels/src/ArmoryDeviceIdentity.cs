/*
 * Identifies an armory device by its id and up to four hardware addresses, and decides whether a
 * view model or stored record is the same device. Each IsMatch overload tries the id first, then
 * the Zigbee, infrared, MAC and RS-485 addresses, and stops at the first one that is set on both
 * sides and equal ignoring case. For host devices the infrared address counts only for certain
 * device types. The static helpers say whether addresses from a USB device or a CCM connection are
 * usable, rejecting empty strings and all-zero or all-F placeholders.
 */
using System;
using System.Linq;
using TalroDor.Common.EventArguments;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.Zigbee;

namespace TalroDor.Desktop.ViewModels
{
    public class ArmoryDeviceIdentity
    {
        private readonly string _infraredAddress;
        private readonly string _macAddress;
        private readonly string _rs485Address;
        private readonly string _zigbeeAddress;
        /// <summary>
        /// Stored by the second constructor but not compared by any IsMatch overload.
        /// </summary>
        private readonly string _ipAddress;
        private Guid _id;

        /// <summary>
        /// Lengths of the placeholder strings built below: infrared addresses are compared with
        /// eight '0' characters, and Zigbee addresses with sixteen '0' or sixteen 'f' characters.
        /// </summary>
        private const int InfraredAddressLength = 8;
        private const int ZigbeeAddressLength = 16;
        private const string MacAddressAllZeros = "00:00:00:00:00:00";
        private static readonly string InfraredAddressAllZeros = new string('0', InfraredAddressLength);
        private static readonly string ZigbeeAllFs = new string('f', ZigbeeAddressLength);
        private static readonly string ZigbeeAllZeros = new string('0', ZigbeeAddressLength);

        /// <summary>
        /// Builds an identity from a stored device record; the record supplies no IP address, so
        /// that stays null.
        /// </summary>
        public ArmoryDeviceIdentity(Data.ArmoryDevice armoryDevice) : this(armoryDevice.Id, armoryDevice.InfraredAddress, armoryDevice.ZigbeeAddress, armoryDevice.MacAddress, armoryDevice.Rs485Address)
        {
        }

        /// <summary>
        /// Only the id is required; any address left null never takes part in a match.
        /// </summary>
        public ArmoryDeviceIdentity(Guid id, string infraredAddress = null, string zigbeeAddress = null, string macAddress = null, string rs485Address = null, string ipAddress = null)
        {
            _id = id;
            _infraredAddress = infraredAddress;
            _macAddress = macAddress;
            _rs485Address = rs485Address;
            _zigbeeAddress = zigbeeAddress;
            _ipAddress = ipAddress;
        }

        public static bool HasValidIdentityAddresses(IUsbArmoryDevice usbArmoryDevice)
        {
            // Valid when any one of the infrared (ShortRangeRadioFrequencyId), Zigbee or MAC
            // addresses is usable; a null device gives false.
            return usbArmoryDevice != null && ((IsInfraredAddressValid(usbArmoryDevice.ShortRangeRadioFrequencyId) || IsZigbeeAddressValid(usbArmoryDevice.ZigbeeId)) || IsMacAddressValid(usbArmoryDevice.MacAddress));
        }

        public static bool HasValidIdentityAddresses(UsbCcmConnectedEventArgs usbCcmConnectedEventArgs)
        {
            // A CCM connection is judged on its Zigbee address alone.
            return usbCcmConnectedEventArgs != null && IsZigbeeAddressValid(usbCcmConnectedEventArgs.ZigbeeAddress);
        }

        private static bool IsMacAddressValid(string macAddress)
        {
            // Rejects empty input and the all-zero MAC in any case; any other non-empty string
            // passes.
            return !string.IsNullOrEmpty(macAddress) && !MacAddressAllZeros.Equals(macAddress, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsMatch(ArmoryDeviceViewModel armoryDeviceViewModel)
        {
            // The id counts only when NullableHelper.IsEmpty does not report it empty. The address
            // checks follow only while there is no match, so devices with different ids but Zigbee
            // addresses "0A1B" and "0a1b" still match.
            var isMatch = !NullableHelper.IsEmpty(_id) && _id.Equals(armoryDeviceViewModel.Id);
            if (!isMatch)
            {
                isMatch = AddressesAreNotNullEmptyAndEqual(_zigbeeAddress, armoryDeviceViewModel.ZigbeeAddress);
            }
            if (!isMatch)
            {
                isMatch = AddressesAreNotNullEmptyAndEqual(_infraredAddress, armoryDeviceViewModel.InfraredAddress);
            }
            if (!isMatch)
            {
                isMatch = AddressesAreNotNullEmptyAndEqual(_macAddress, armoryDeviceViewModel.MacAddress);
            }
            if (!isMatch)
            {
                isMatch = AddressesAreNotNullEmptyAndEqual(_rs485Address, armoryDeviceViewModel.Rs485Address);
            }
            return isMatch;
        }

        public bool IsMatch(Data.ArmoryDevice armoryDevice)
        {
            // Same order and rules as the view model overload, applied to the stored record's
            // fields.
            var isMatch = !NullableHelper.IsEmpty(_id) && _id.Equals(armoryDevice.Id);
            if (!isMatch)
            {
                isMatch = AddressesAreNotNullEmptyAndEqual(_zigbeeAddress, armoryDevice.ZigbeeAddress);
            }
            if (!isMatch)
            {
                isMatch = AddressesAreNotNullEmptyAndEqual(_infraredAddress, armoryDevice.InfraredAddress);
            }
            if (!isMatch)
            {
                isMatch = AddressesAreNotNullEmptyAndEqual(_macAddress, armoryDevice.MacAddress);
            }
            if (!isMatch)
            {
                isMatch = AddressesAreNotNullEmptyAndEqual(_rs485Address, armoryDevice.Rs485Address);
            }
            return isMatch;
        }

        /// <summary>
        /// Same order as for an armory device view model: id, then Zigbee, infrared, MAC and
        /// RS-485 addresses.
        /// </summary>
        public bool IsMatch(PairableHostArmoryDeviceViewModel pairableHostArmoryDeviceViewModel)
        {
            return !NullableHelper.IsEmpty(_id) && _id.Equals(pairableHostArmoryDeviceViewModel.Id)
                   || AddressesAreNotNullEmptyAndEqual(_zigbeeAddress, pairableHostArmoryDeviceViewModel.ZigbeeAddress)
                   || AddressesAreNotNullEmptyAndEqual(_infraredAddress, pairableHostArmoryDeviceViewModel.InfraredAddress)
                   || AddressesAreNotNullEmptyAndEqual(_macAddress, pairableHostArmoryDeviceViewModel.MacAddress)
                   || AddressesAreNotNullEmptyAndEqual(_rs485Address, pairableHostArmoryDeviceViewModel.Rs485Address);
        }

        public bool IsMatch(HostDeviceViewModel hostDeviceViewModel)
        {
            var isMatch = !NullableHelper.IsEmpty(_id) && _id.Equals(hostDeviceViewModel.Id);
            if (!isMatch)
            {
                isMatch = AddressesAreNotNullEmptyAndEqual(_zigbeeAddress, hostDeviceViewModel.ZigbeeAddress);
            }
            // Infrared is skipped for host types outside CanKeyOffInfraredAddress, so such a host
            // can match only on id, Zigbee, MAC or RS-485.
            if (!isMatch && CanKeyOffInfraredAddress(hostDeviceViewModel.DeviceType))
            {
                isMatch = AddressesAreNotNullEmptyAndEqual(_infraredAddress, hostDeviceViewModel.InfraredAddress);
            }
            if (!isMatch)
            {
                isMatch = AddressesAreNotNullEmptyAndEqual(_macAddress, hostDeviceViewModel.MacAddress);
            }
            if (!isMatch)
            {
                isMatch = AddressesAreNotNullEmptyAndEqual(_rs485Address, hostDeviceViewModel.Rs485Address);
            }
            return isMatch;
        }

        private bool CanKeyOffInfraredAddress(DeviceType deviceType)
        {
            // The nine host device types whose infrared address may identify them.
            return deviceType == DeviceType.PoleTarget4 || deviceType == DeviceType.HangingTarget || deviceType == DeviceType.AdvancedSingleActuationTower || deviceType == DeviceType.AdvancedMultipleActuationTower || deviceType == DeviceType.ScoringDisplay || deviceType == DeviceType.Blaster || deviceType == DeviceType.Vest || deviceType == DeviceType.Grenade || deviceType == DeviceType.Turret;
        }

        private static bool AddressesAreNotNullEmptyAndEqual(string addressOne, string addressTwo)
        {
            // An empty or null address on either side never matches, so two devices that both lack
            // a Zigbee address are not treated as the same.
            return !string.IsNullOrEmpty(addressOne) && !string.IsNullOrEmpty(addressTwo) && addressOne.Equals(addressTwo, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsInfraredAddressValid(string address)
        {
            return !string.IsNullOrEmpty(address) && !InfraredAddressAllZeros.Equals(address, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsZigbeeAddressValid(string address)
        {
            // Rejects empty input, sixteen zeros and sixteen 'f' characters; the comparison
            // ignores case, so sixteen 'F' characters are rejected too.
            return !string.IsNullOrEmpty(address) && !ZigbeeAllZeros.Equals(address, StringComparison.OrdinalIgnoreCase) && !ZigbeeAllFs.Equals(address, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsIpAddressValid(string ipAddress)
        {
            // Only counts dot-separated parts: "a.b.c.d" passes, "1.2.3" fails, and the parts are
            // not parsed as numbers.
            return !string.IsNullOrEmpty(ipAddress) && ipAddress.Split(new[] { '.' }).Count() == 4;
        }
    }
}
