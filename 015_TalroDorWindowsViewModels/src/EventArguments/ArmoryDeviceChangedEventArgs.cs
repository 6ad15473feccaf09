/*
 * Carries one armory device's edits to subscribers that hold a list of device view models. Builder
 * collects identity values and changed values through chained setters, and Build splits them into
 * an ArmoryDeviceIdentity used for lookup and an ArmoryDeviceChanges used for updating. A receiver
 * calls Apply with its list: the first view model the identity matches gets the non-empty changes
 * copied onto it and is returned.
 */
namespace TalroDor.Windows.ViewModels.EventArguments {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::PelbeNo.Common.Enums;
    using global::PelbeNo.IO.Ports.UsbDevice;
    public class ArmoryDeviceChangedEventArgs : EventArgs {
        private readonly ArmoryDeviceChanges _armoryDeviceChanges;
        private readonly ArmoryDeviceIdentity _armoryDeviceIdentity;
        /// <summary>
        /// Holds the view model found by the most recent Apply call; each call overwrites it.
        /// </summary>
        private ArmoryDeviceViewModel _armoryDeviceViewModel;
        private ArmoryDeviceChangedEventArgs(Builder builder) {
            this.Sender = builder.Sender;
            _armoryDeviceIdentity = builder.ArmoryDeviceIdentity;
            _armoryDeviceChanges = builder.ArmoryDeviceChanges;
        }

        public object Sender { get; private set; }

        /// <summary>
        /// Returns the first match in enumeration order, or null when nothing matches, in which
        /// case no changes are applied.
        /// </summary>
        public ArmoryDeviceViewModel Apply(IEnumerable<ArmoryDeviceViewModel> armoryDeviceViewModels) {
            _armoryDeviceViewModel = armoryDeviceViewModels.FirstOrDefault(_armoryDeviceIdentity.IsMatch);
            if(_armoryDeviceViewModel != null)
                _armoryDeviceChanges.Apply(_armoryDeviceViewModel);
            return _armoryDeviceViewModel;
        }

        #region Nested Types

        public class Builder {
            private string _applicationVersion;
            private string _audioVersion;
            private string _bootloaderVersion;
            private string _communicationProcessorVersion;
            private DeviceType _deviceType;
            private string _graphicsVersion;
            private Guid _id;
            private string _infraredAddress;
            private string _macAddress;
            private string _name;
            private string _rs485Address;
            private string _zigbeeAddress;
            private string _zigbeeChannel;

            public Builder(object sender) {
                this.Sender = sender;
            }

            public ArmoryDeviceChanges ArmoryDeviceChanges { get; private set; }

            public ArmoryDeviceIdentity ArmoryDeviceIdentity { get; private set; }

            public object Sender { get; private set; }

            /// <summary>
            /// Builds fresh identity and change objects from the current field values, so calling
            /// Build again after more setters reflects the later values. Strings that were never
            /// set remain null, and ArmoryDeviceChanges skips them.
            /// </summary>
            public ArmoryDeviceChangedEventArgs Build() {
                this.ArmoryDeviceChanges = new ArmoryDeviceChanges(_name, _zigbeeChannel, _applicationVersion, _bootloaderVersion, _graphicsVersion, _audioVersion, _communicationProcessorVersion, _deviceType);
                this.ArmoryDeviceIdentity = new ArmoryDeviceIdentity(_id, _infraredAddress, _zigbeeAddress, _macAddress, _rs485Address);
                return new ArmoryDeviceChangedEventArgs(this);
            }

            /// <summary>
            /// Copies the device type and five version strings. SoftwareVersion becomes the
            /// application version.
            /// </summary>
            public Builder SetDeviceInformation(IDeviceSoftwareInformation deviceSoftwareInformation) {
                this.SetDeviceType(deviceSoftwareInformation.DeviceType);
                this.SetSoftwareVersion(deviceSoftwareInformation.SoftwareVersion);
                this.SetBootloaderVersion(deviceSoftwareInformation.BootloaderVersion);
                this.SetGraphicsVerison(deviceSoftwareInformation.GraphicsImageVersion);
                this.SetAudioVersion(deviceSoftwareInformation.AudioVersion);
                this.SetComProcessorVersion(deviceSoftwareInformation.ComProcessorVersion);
                return this;
            }

            public Builder SetDeviceType(DeviceType deviceType) {
                _deviceType = deviceType;
                return this;
            }

            public Builder SetId(Guid value) {
                _id = value;
                return this;
            }

            public Builder SetInfraredAddress(string value) {
                _infraredAddress = value;
                return this;
            }

            public Builder SetMacAddress(string value) {
                _macAddress = value;
                return this;
            }

            public Builder SetName(string value) {
                _name = value;
                return this;
            }

            public Builder SetRs485Address(string value) {
                _rs485Address = value;
                return this;
            }

            public Builder SetZigbeeAddress(string value) {
                _zigbeeAddress = value;
                return this;
            }

            /// <summary>
            /// Removes every colon before storing, so "00:12:4B" becomes "00124B". A null value
            /// throws at Replace.
            /// </summary>
            public Builder SetRawZigbeeAddress(string value) {
                var address = value.Replace(":", string.Empty);
                return this.SetZigbeeAddress(address);
            }

            public Builder SetZigbeeChannel(string value) {
                _zigbeeChannel = value;
                return this;
            }

            private void SetAudioVersion(string value) {
                _audioVersion = value;
            }

            private void SetBootloaderVersion(string value) {
                _bootloaderVersion = value;
            }

            private void SetComProcessorVersion(string value) {
                _communicationProcessorVersion = value;
            }

            private void SetGraphicsVerison(string value) {
                _graphicsVersion = value;
            }

            private void SetSoftwareVersion(string value) {
                _applicationVersion = value;
            }
        }

        #endregion
    }
}
