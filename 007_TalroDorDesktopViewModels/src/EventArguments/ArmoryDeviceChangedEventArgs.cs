/*
 * Event data describing a change to one armory device, assembled through the nested Builder and
 * applied to view models by Apply. Builder setters record single values; Build packs them into an
 * ArmoryDeviceChanges and an ArmoryDeviceIdentity and then passes itself to the private
 * constructor, which copies the sender and both objects. Apply searches every group for the first
 * device the identity matches and applies the changes to it. When the builder recorded a group
 * change, Apply also moves the device from its old group view model to the new one.
 */
using System;
using System.Linq;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.UsbDevice;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class ArmoryDeviceChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields come from the builder once and are read only by Apply.
        /// </summary>
        private readonly ArmoryDeviceChanges _armoryDeviceChanges;
        private readonly ArmoryDeviceIdentity _armoryDeviceIdentity;

        private ArmoryDeviceChangedEventArgs(Builder builder)
        {
            Sender = builder.Sender;
            _armoryDeviceIdentity = builder.ArmoryDeviceIdentity;
            _armoryDeviceChanges = builder.ArmoryDeviceChanges;
        }

        public object Sender { get; private set; }

        /// <summary>
        /// Returns the updated device view model, or null when no device in any group matches the
        /// identity.
        /// </summary>
        public ArmoryDeviceViewModel Apply(ArmoryDeviceGroupViewModel[] armoryDeviceGroupViewModels)
        {
            var armoryDevices = armoryDeviceGroupViewModels.SelectMany(x => x.Devices);
            // IsMatch on the identity is the search predicate, and only the first match is taken,
            // so a device that matches in several groups is updated once.
            var armoryDeviceViewModel = armoryDevices.FirstOrDefault(_armoryDeviceIdentity.IsMatch);
            // With no match nothing is changed, so callers must handle the null result.
            if (armoryDeviceViewModel == null) return null;

            _armoryDeviceChanges.Apply(armoryDeviceViewModel);

            // Stops here when SetArmoryDeviceGroup was never called or the device already reports
            // the requested group id; otherwise it goes on to move the device.
            if (!_armoryDeviceChanges.ChangedGroup || armoryDeviceViewModel.ArmoryDeviceGroupId.Equals(_armoryDeviceChanges.ArmoryDeviceGroupId))
                return armoryDeviceViewModel;

            // The device's current ArmoryDeviceGroupId, read after the changes were applied,
            // selects the old group; the id recorded by the builder selects the new one.
            var oldGroupViewModel = armoryDeviceGroupViewModels.FirstOrDefault(x => x.Id.Equals(armoryDeviceViewModel.ArmoryDeviceGroupId));
            var newGroupViewModel = armoryDeviceGroupViewModels.FirstOrDefault(x => x.Id.Equals(_armoryDeviceChanges.ArmoryDeviceGroupId));
            // If either group is missing, the device keeps its changed fields but stays in its
            // present group collection.
            if (oldGroupViewModel == null || newGroupViewModel == null) return armoryDeviceViewModel;

            // Removing before adding keeps the device in exactly one of the two groups.
            oldGroupViewModel.Remove(armoryDeviceViewModel);
            newGroupViewModel.Add(armoryDeviceViewModel);

            return armoryDeviceViewModel;
        }

        /// <summary>
        /// Fluent builder: each public setter stores one value and returns the same instance, so
        /// calls can chain. Fields that are never set keep their default values: null strings,
        /// empty Guids, zero numbers and false flags.
        /// </summary>
        public class Builder
        {
            private double             _antennaPower;
            private string             _applicationVersion;
            private Guid               _armoryDeviceGroupId;
            private string             _audioVersion;
            private string             _bootloaderVersion;
            private bool               _changedGroup;
            private string             _communicationProcessorVersion;
            private string             _deviceName;
            private DeviceType         _deviceType;
            private string             _graphicsVersion;
            private Guid               _id;
            private string             _infraredAddress;
            private bool               _isEnabled;
            private short              _localId;
            private string             _macAddress;
            private Guid?              _pairedArmoryDeviceId;
            private string             _playerName;
            private RfidMode           _rfidMode;
            private string             _rs485Address;
            private string             _zigbeeAddress;
            private string             _zigbeeChannel;

            public Builder(object sender)
            {
                Sender = sender;
            }

            public ArmoryDeviceChanges ArmoryDeviceChanges { get; private set; }

            public ArmoryDeviceIdentity ArmoryDeviceIdentity { get; private set; }

            public object Sender { get; }

            /// <summary>
            /// Build can run more than once; each call replaces both properties with new objects
            /// and returns new event data.
            /// </summary>
            public ArmoryDeviceChangedEventArgs Build()
            {
                // Values are passed by position, so their order must follow the parameter order of
                // the ArmoryDeviceChanges constructor.
                ArmoryDeviceChanges = new ArmoryDeviceChanges(
                    _deviceName, _playerName, _zigbeeChannel, _applicationVersion, _bootloaderVersion, _graphicsVersion,
                    _audioVersion, _communicationProcessorVersion, _deviceType, _armoryDeviceGroupId, _isEnabled,
                    _antennaPower, _rfidMode, _changedGroup, _pairedArmoryDeviceId, _localId);
                // The identity is built from the id and the four address fields; the last argument
                // is always null here.
                ArmoryDeviceIdentity = new ArmoryDeviceIdentity(_id, _infraredAddress, _zigbeeAddress, _macAddress, _rs485Address, null);

                return new ArmoryDeviceChangedEventArgs(this);
            }

            public Builder SetAntennaPower(double value)
            {
                _antennaPower = value;
                return this;
            }

            /// <summary>
            /// Only this setter sets _changedGroup, which Apply checks before it moves a device;
            /// passing Guid.Empty still counts as a group change.
            /// </summary>
            public Builder SetArmoryDeviceGroup(Guid value)
            {
                _armoryDeviceGroupId = value;
                _changedGroup = true;
                return this;
            }

            /// <summary>
            /// Copies six values from the source, with SoftwareVersion going to
            /// _applicationVersion; a null argument throws NullReferenceException at the first
            /// property read.
            /// </summary>
            public Builder SetDeviceInformation(IDeviceSoftwareInformation deviceSoftwareInformation)
            {
                SetDeviceType(deviceSoftwareInformation.DeviceType);
                SetSoftwareVersion(deviceSoftwareInformation.SoftwareVersion);
                SetBootloaderVersion(deviceSoftwareInformation.BootloaderVersion);
                SetGraphicsVersion(deviceSoftwareInformation.GraphicsImageVersion);
                SetAudioVersion(deviceSoftwareInformation.AudioVersion);
                SetComProcessorVersion(deviceSoftwareInformation.ComProcessorVersion);
                return this;
            }

            public Builder SetDeviceType(DeviceType deviceType)
            {
                _deviceType = deviceType;
                return this;
            }

            public Builder SetId(Guid value)
            {
                _id = value;
                return this;
            }

            public Builder SetInfraredAddress(string value)
            {
                _infraredAddress = value;
                return this;
            }

            public Builder SetIsEnabled(bool value)
            {
                _isEnabled = value;
                return this;
            }

            public Builder SetLocalId(short localId)
            {
                _localId = localId;
                return this;
            }

            public Builder SetMacAddress(string value)
            {
                _macAddress = value;
                return this;
            }

            public Builder SetName(string value)
            {
                _deviceName = value;
                return this;
            }

            public Builder SetPairedArmoryDeviceId(Guid? pairedArmoryDeviceId)
            {
                _pairedArmoryDeviceId = pairedArmoryDeviceId;
                return this;
            }

            public Builder SetPlayerName(string value)
            {
                _playerName = value;
                return this;
            }

            /// <summary>
            /// Strips every colon before storing, so "00:1A:2B" becomes "001A2B"; a null value
            /// throws at Replace.
            /// </summary>
            public Builder SetRawZigbeeAddress(string value)
            {
                var val = value.Replace(":", string.Empty);
                return SetZigbeeAddress(val);
            }

            public Builder SetRfidMode(RfidMode value)
            {
                _rfidMode = value;
                return this;
            }

            public Builder SetRs485Address(string value)
            {
                _rs485Address = value;
                return this;
            }

            public Builder SetSoftwareVersion(string value)
            {
                _applicationVersion = value;
                return this;
            }

            public Builder SetZigbeeAddress(string value)
            {
                _zigbeeAddress = value;
                return this;
            }

            public Builder SetZigbeeChannel(string value)
            {
                _zigbeeChannel = value;
                return this;
            }

            /// <summary>
            /// These four version setters are private and are reached only through
            /// SetDeviceInformation.
            /// </summary>
            private void SetAudioVersion(string value)
            {
                _audioVersion = value;
            }

            private void SetBootloaderVersion(string value)
            {
                _bootloaderVersion = value;
            }

            private void SetComProcessorVersion(string value)
            {
                _communicationProcessorVersion = value;
            }

            private void SetGraphicsVersion(string value)
            {
                _graphicsVersion = value;
            }
        }
    }
}
