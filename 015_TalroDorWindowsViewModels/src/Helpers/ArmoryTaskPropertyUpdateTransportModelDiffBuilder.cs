/*
 * Compares an old and a new snapshot of a device or device group field by field. It records one
 * transport model for each field that differs, tagged with that field's change flag. Each Build
 * overload calls a series of Check overloads, and the compiler picks each one from the property's
 * type. Each Check appends to one of two instance lists, devices or groups. The lists only ever
 * grow, so reusing one builder adds the new differences to the earlier ones. Build returns the
 * list itself, and an empty list means nothing changed.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class ArmoryTaskPropertyUpdateTransportModelDiffBuilder
    {
        /// <summary>
        /// Holds the group changes. Each entry carries only the new value and its flag.
        /// </summary>
        readonly List<ArmoryTaskGroupPropertyUpdateTransportModel> _armoryTaskGroupPropertyUpdateTransportModels = new List<ArmoryTaskGroupPropertyUpdateTransportModel>();
        /// <summary>
        /// Holds the device changes. Each entry carries both the old and new values and its flag.
        /// </summary>
        readonly List<ArmoryTaskPropertyUpdateTransportModel> _armoryTaskPropertyUpdateTransportModels = new List<ArmoryTaskPropertyUpdateTransportModel>();

        /// <summary>
        /// The group id is compared under the flag ArmoryDeviceGroupAssociatedArmoryDevices, so
        /// moving a device between groups is reported as a change to the group association. Entries
        /// appear in the order of these calls.
        /// </summary>
        public List<ArmoryTaskPropertyUpdateTransportModel> Build(IArmoryDevice oldArmoryDevice, IArmoryDevice newArmoryDevice)
        {
            Check(oldArmoryDevice.ArmoryDeviceGroupId, newArmoryDevice.ArmoryDeviceGroupId, ArmoryDevicePropertyChangedFlag.ArmoryDeviceGroupAssociatedArmoryDevices);
            Check(oldArmoryDevice.DeviceName, newArmoryDevice.DeviceName, ArmoryDevicePropertyChangedFlag.DeviceName);
            Check(oldArmoryDevice.DeviceType, newArmoryDevice.DeviceType, ArmoryDevicePropertyChangedFlag.DeviceType);
            Check(oldArmoryDevice.ApplicationVersion, newArmoryDevice.ApplicationVersion, ArmoryDevicePropertyChangedFlag.ApplicationVersion);
            Check(oldArmoryDevice.BootloaderVersion, newArmoryDevice.BootloaderVersion, ArmoryDevicePropertyChangedFlag.BootloaderVersion);
            Check(oldArmoryDevice.CommunicationProcessorVersion, newArmoryDevice.CommunicationProcessorVersion, ArmoryDevicePropertyChangedFlag.CommunicationProcessorVersion);
            Check(oldArmoryDevice.GraphicsVersion, newArmoryDevice.GraphicsVersion, ArmoryDevicePropertyChangedFlag.GraphicsVersion);
            Check(oldArmoryDevice.AudioVersion, newArmoryDevice.AudioVersion, ArmoryDevicePropertyChangedFlag.AudioVersion);
            Check(oldArmoryDevice.ZigbeeAddress, newArmoryDevice.ZigbeeAddress, ArmoryDevicePropertyChangedFlag.ZigbeeAddress);
            Check(oldArmoryDevice.ZigbeeChannel, newArmoryDevice.ZigbeeChannel, ArmoryDevicePropertyChangedFlag.ZigbeeChannel);
            Check(oldArmoryDevice.InfraredAddress, newArmoryDevice.InfraredAddress, ArmoryDevicePropertyChangedFlag.InfraredAddress);
            Check(oldArmoryDevice.MacAddress, newArmoryDevice.MacAddress, ArmoryDevicePropertyChangedFlag.MacAddress);
            Check(oldArmoryDevice.Rs485Address, newArmoryDevice.Rs485Address, ArmoryDevicePropertyChangedFlag.Rs485Address);
            Check(oldArmoryDevice.RfidAddress, newArmoryDevice.RfidAddress, ArmoryDevicePropertyChangedFlag.RfidAddress);
            Check(oldArmoryDevice.Mileage, newArmoryDevice.Mileage, ArmoryDevicePropertyChangedFlag.Mileage);
            return _armoryTaskPropertyUpdateTransportModels;
        }

        /// <summary>
        /// Checks three group properties. It fills and returns the group list, which is separate
        /// from the device list above.
        /// </summary>
        public List<ArmoryTaskGroupPropertyUpdateTransportModel> Build(IArmoryDeviceGroup oldArmoryDeviceGroup, IArmoryDeviceGroup armoryDeviceGroup)
        {
            Check(oldArmoryDeviceGroup.IsAccessory, armoryDeviceGroup.IsAccessory, ArmoryDeviceGroupPropertyChangedFlag.IsAccessory);
            Check(oldArmoryDeviceGroup.Name, armoryDeviceGroup.Name, ArmoryDeviceGroupPropertyChangedFlag.Name);
            Check(oldArmoryDeviceGroup.TeamColor, armoryDeviceGroup.TeamColor, ArmoryDeviceGroupPropertyChangedFlag.TeamColor);
            return _armoryTaskGroupPropertyUpdateTransportModels;
        }

        /// <summary>
        /// The enum values are compared directly, and any difference is recorded with both values.
        /// </summary>
        void Check(DeviceType oldDeviceType, DeviceType newDeviceType, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (oldDeviceType == newDeviceType)
            {
                return;
            }

            _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldDeviceType, newDeviceType, armoryDevicePropertyChangedFlag));
        }

        /// <summary>
        /// Two nulls count as equal. One null records a change with the null replaced by
        /// Guid.Empty. Two equal values record nothing.
        /// </summary>
        void Check(Guid? oldGuid, Guid? newGuid, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (oldGuid == null && newGuid == null)
            {
                return;
            }

            if (oldGuid == null || newGuid == null)
            {
                // For example, old null and new G give an entry of (Guid.Empty, G).
                _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldGuid ?? Guid.Empty, newGuid ?? Guid.Empty, armoryDevicePropertyChangedFlag));
                return;
            }

            if (oldGuid == newGuid)
            {
                return;
            }

            // Both values are non-null and different here.
            _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldGuid, newGuid, armoryDevicePropertyChangedFlag));
        }

        /// <summary>
        /// Null and empty count as the same. Otherwise the comparison ignores case, so "Alpha"
        /// against "ALPHA" records nothing.
        /// </summary>
        void Check(string oldString, string newString, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (string.IsNullOrEmpty(oldString) && string.IsNullOrEmpty(newString))
            {
                return;
            }

            if (string.IsNullOrEmpty(oldString) || string.IsNullOrEmpty(newString))
            {
                // Unlike the Guid check, the null or empty value is stored as it is. For example,
                // old null and new "X" record (null, "X").
                _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldString, newString, armoryDevicePropertyChangedFlag));
                return;
            }

            if (oldString.Equals(newString, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldString, newString, armoryDevicePropertyChangedFlag));
        }

        /// <summary>
        /// Only the new colour is recorded, because group entries carry no old value.
        /// </summary>
        void Check(TeamColor oldDeviceType, TeamColor newDeviceType, ArmoryDeviceGroupPropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (oldDeviceType == newDeviceType)
            {
                return;
            }

            _armoryTaskGroupPropertyUpdateTransportModels.Add(new ArmoryTaskGroupPropertyUpdateTransportModel(newDeviceType, armoryDevicePropertyChangedFlag));
        }

        /// <summary>
        /// Follows the same null, empty and case rules as the device string check, but records only
        /// the new string. Clearing a name from "A" to "" records "".
        /// </summary>
        void Check(string oldString, string newString, ArmoryDeviceGroupPropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (string.IsNullOrEmpty(oldString) && string.IsNullOrEmpty(newString))
            {
                return;
            }

            if (string.IsNullOrEmpty(oldString) || string.IsNullOrEmpty(newString))
            {
                _armoryTaskGroupPropertyUpdateTransportModels.Add(new ArmoryTaskGroupPropertyUpdateTransportModel(newString, armoryDevicePropertyChangedFlag));
                return;
            }

            if (oldString.Equals(newString, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            _armoryTaskGroupPropertyUpdateTransportModels.Add(new ArmoryTaskGroupPropertyUpdateTransportModel(newString, armoryDevicePropertyChangedFlag));
        }

        /// <summary>
        /// Any flip between true and false records the new value.
        /// </summary>
        void Check(Boolean oldDeviceType, Boolean newDeviceType, ArmoryDeviceGroupPropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (oldDeviceType == newDeviceType)
            {
                return;
            }

            _armoryTaskGroupPropertyUpdateTransportModels.Add(new ArmoryTaskGroupPropertyUpdateTransportModel(newDeviceType, armoryDevicePropertyChangedFlag));
        }

        /// <summary>
        /// Follows the same null handling as the Guid check, except that a lone null is passed
        /// through unchanged. For example, old 5 and new null record (5, null), and 5 against 5
        /// records nothing.
        /// </summary>
        void Check(long? oldLong, long? newLong, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (oldLong == null && newLong == null)
            {
                return;
            }

            if (oldLong == null || newLong == null)
            {
                _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldLong, newLong, armoryDevicePropertyChangedFlag));
                return;
            }

            if (oldLong == newLong)
            {
                return;
            }

            _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldLong, newLong, armoryDevicePropertyChangedFlag));
        }
    }
}
