using System;
using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Data.SQL.Helpers
{
    /// <summary>
    /// Collects one transport model per property whose value differs between two versions of a
    /// device or device group. The lists are fields and are never cleared, so each instance is for
    /// a single Build call; a second call appends to the same lists.
    /// </summary>
    public class ArmoryTaskPropertyUpdateTransportModelDiffBuilder
    {
        private readonly List<ArmoryTaskGroupPropertyUpdateTransportModel> _armoryTaskGroupPropertyUpdateTransportModels = new List<ArmoryTaskGroupPropertyUpdateTransportModel>();
        private readonly List<ArmoryTaskPropertyUpdateTransportModel> _armoryTaskPropertyUpdateTransportModels = new List<ArmoryTaskPropertyUpdateTransportModel>();

        /// <summary>
        /// Overload resolution on each property's type picks the matching Check, so adding a
        /// property of a new type needs a new Check overload. Returns the internal list itself, not
        /// a copy.
        /// </summary>
        public List<ArmoryTaskPropertyUpdateTransportModel> Build(ArmoryDevice oldArmoryDevice, ArmoryDevice newArmoryDevice)
        {
            Check(oldArmoryDevice.ArmoryDeviceGroupId, newArmoryDevice.ArmoryDeviceGroupId, ArmoryDevicePropertyChangedFlag.ArmoryDeviceGroupId);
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
            Check(oldArmoryDevice.AntennaPower, newArmoryDevice.AntennaPower, ArmoryDevicePropertyChangedFlag.AntennaPower);
            Check(oldArmoryDevice.RfidMode, newArmoryDevice.RfidMode, ArmoryDevicePropertyChangedFlag.RfidMode);
            Check(oldArmoryDevice.BarracksLocalId, newArmoryDevice.BarracksLocalId, ArmoryDevicePropertyChangedFlag.BarracksLocalId);

            return _armoryTaskPropertyUpdateTransportModels;
        }

        /// <summary>
        /// Group diffs carry only the new value, unlike device diffs, which carry both old and new.
        /// </summary>
        public List<ArmoryTaskGroupPropertyUpdateTransportModel> Build(ArmoryDeviceGroup oldArmoryDeviceGroup, ArmoryDeviceGroup armoryDeviceGroup)
        {
            // Type, Name and TeamColor resolve to the ArmoryGroupType, group-string and TeamColor
            // overloads because the flag argument is ArmoryDeviceGroupPropertyChangedFlag.
            Check(oldArmoryDeviceGroup.Type, armoryDeviceGroup.Type, ArmoryDeviceGroupPropertyChangedFlag.Type);
            Check(oldArmoryDeviceGroup.Name, armoryDeviceGroup.Name, ArmoryDeviceGroupPropertyChangedFlag.Name);
            Check(oldArmoryDeviceGroup.TeamColor, armoryDeviceGroup.TeamColor, ArmoryDeviceGroupPropertyChangedFlag.TeamColor);

            return _armoryTaskGroupPropertyUpdateTransportModels;
        }

        private void Check(PelbeNo.Common.Enums.DeviceType oldDeviceType, PelbeNo.Common.Enums.DeviceType newDeviceType, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (!oldDeviceType.Equals(newDeviceType))
            {
                _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldDeviceType, newDeviceType, armoryDevicePropertyChangedFlag));
            }
        }

        private void Check(PelbeNo.Common.Interfaces.RfidMode oldDeviceType, PelbeNo.Common.Interfaces.RfidMode newDeviceType, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (!oldDeviceType.Equals(newDeviceType))
            {
                _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldDeviceType, newDeviceType, armoryDevicePropertyChangedFlag));
            }
        }

        /// <summary>
        /// Null on both sides means no change. A change to or from null is recorded with Guid.Empty
        /// in place of the null, so the model receives a non-null Guid on both sides.
        /// </summary>
        private void Check(Guid? oldGuid, Guid? newGuid, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (!oldGuid.HasValue && !newGuid.HasValue)
            {
                return;
            }
            else if (!oldGuid.HasValue || !newGuid.HasValue)
            {
                Guid oldGuidValue = oldGuid ?? Guid.Empty;
                Guid newGuidValue = newGuid ?? Guid.Empty;

                _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldGuidValue, newGuidValue, armoryDevicePropertyChangedFlag));
                return;
            }
            else
            {
                // Both sides have values here, so Equals compares the Guids themselves.
                if (!oldGuid.Equals(newGuid))
                {
                    _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldGuid, newGuid, armoryDevicePropertyChangedFlag));
                }

                return;
            }
        }

        /// <summary>
        /// Null and empty count as the same, so a change from null to "" yields no entry. When only
        /// one side is empty, the original null or "" is passed through unchanged.
        /// </summary>
        private void Check(string oldString, string newString, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (string.IsNullOrEmpty(oldString) && string.IsNullOrEmpty(newString))
            {
                return;
            }
            else if (string.IsNullOrEmpty(oldString) || string.IsNullOrEmpty(newString))
            {
                _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldString, newString, armoryDevicePropertyChangedFlag));
                return;
            }
            else
            {
                // The comparison ignores case, so "abc" to "ABC" records no change even though the
                // stored text differs.
                if (!oldString.Equals(newString, StringComparison.InvariantCultureIgnoreCase))
                {
                    _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldString, newString, armoryDevicePropertyChangedFlag));
                }

                return;
            }
        }

        private void Check(PelbeNo.Common.Enums.TeamColor oldDeviceType, PelbeNo.Common.Enums.TeamColor newDeviceType, ArmoryDeviceGroupPropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (!oldDeviceType.Equals(newDeviceType))
            {
                _armoryTaskGroupPropertyUpdateTransportModels.Add(new ArmoryTaskGroupPropertyUpdateTransportModel(newDeviceType, armoryDevicePropertyChangedFlag));
            }
        }

        private void Check(PelbeNo.Common.Enums.ArmoryGroupType oldArmoryGroupType, PelbeNo.Common.Enums.ArmoryGroupType newArmoryGroupType, ArmoryDeviceGroupPropertyChangedFlag armoryDeviceGroupPropertyChangedFlag)
        {
            if (!oldArmoryGroupType.Equals(newArmoryGroupType))
            {
                _armoryTaskGroupPropertyUpdateTransportModels.Add(new ArmoryTaskGroupPropertyUpdateTransportModel(newArmoryGroupType, armoryDeviceGroupPropertyChangedFlag));
            }
        }

        /// <summary>
        /// Same null, empty and case rules as the device string overload, but only the new string
        /// is sent, which may be null or "".
        /// </summary>
        private void Check(string oldString, string newString, ArmoryDeviceGroupPropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (string.IsNullOrEmpty(oldString) && string.IsNullOrEmpty(newString))
            {
                return;
            }
            else if (string.IsNullOrEmpty(oldString) || string.IsNullOrEmpty(newString))
            {
                _armoryTaskGroupPropertyUpdateTransportModels.Add(new ArmoryTaskGroupPropertyUpdateTransportModel(newString, armoryDevicePropertyChangedFlag));
                return;
            }
            else
            {
                if (!oldString.Equals(newString, StringComparison.InvariantCultureIgnoreCase))
                {
                    _armoryTaskGroupPropertyUpdateTransportModels.Add(new ArmoryTaskGroupPropertyUpdateTransportModel(newString, armoryDevicePropertyChangedFlag));
                }

                return;
            }
        }

        /// <summary>
        /// No group property in Build uses this overload.
        /// </summary>
        private void Check(bool oldDeviceType, bool newDeviceType, ArmoryDeviceGroupPropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (!oldDeviceType.Equals(newDeviceType))
            {
                _armoryTaskGroupPropertyUpdateTransportModels.Add(new ArmoryTaskGroupPropertyUpdateTransportModel(newDeviceType, armoryDevicePropertyChangedFlag));
            }
        }

        /// <summary>
        /// A change to or from null records the raw nullables, so one side of the model is null.
        /// Unlike the Guid overload, there is no Empty substitution here.
        /// </summary>
        private void Check(long? oldLong, long? newLong, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (!oldLong.HasValue && !newLong.HasValue)
            {
                return;
            }
            else if (!oldLong.HasValue || !newLong.HasValue)
            {
                _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldLong, newLong, armoryDevicePropertyChangedFlag));
                return;
            }
            else
            {
                if (!oldLong.Equals(newLong))
                {
                    _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldLong, newLong, armoryDevicePropertyChangedFlag));
                }

                return;
            }
        }

        /// <summary>
        /// Uses exact equality on double values, so any difference at all, however small, is
        /// reported as a change.
        /// </summary>
        private void Check(double? oldLong, double? newLong, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (!oldLong.HasValue && !newLong.HasValue)
            {
                return;
            }
            else if (!oldLong.HasValue || !newLong.HasValue)
            {
                _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldLong, newLong, armoryDevicePropertyChangedFlag));
                return;
            }
            else
            {
                if (!oldLong.Equals(newLong))
                {
                    _armoryTaskPropertyUpdateTransportModels.Add(new ArmoryTaskPropertyUpdateTransportModel(oldLong, newLong, armoryDevicePropertyChangedFlag));
                }

                return;
            }
        }
    }
}
