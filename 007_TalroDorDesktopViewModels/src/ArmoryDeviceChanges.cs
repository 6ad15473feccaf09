/*
 * Holds a set of device field values and copies them onto an ArmoryDeviceViewModel in Apply. The
 * text fields and the device type are optional: they are left untouched when empty or
 * DeviceType_NONE, and antenna power is applied only when in range. Enabled state, RFID mode,
 * paired device id and local id always overwrite. The group id and the changed-group flag are only
 * exposed for callers to read; Apply does not use them.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Desktop.ViewModels
{
    public class ArmoryDeviceChanges
    {
        private readonly double _antennaPower;
        private readonly string _applicationVersion;
        private readonly string _audioVersion;
        private readonly string _bootloaderVersion;
        private readonly string _communicationProcessorVersion;
        private readonly DeviceType _deviceType;
        private readonly string _graphicsVersion;
        private readonly bool _isEnabled;
        private readonly string _deviceName;
        private readonly string _playerName;
        private readonly RfidMode _rfidMode;
        private readonly string _zigbeeChannel;
        /// <summary>
        /// May be null. Apply still assigns it, so a null here clears the view model's paired
        /// device.
        /// </summary>
        private readonly Guid? _pairedArmoryDeviceId;
        private readonly short _localId;

        public ArmoryDeviceChanges(string deviceName, string playerName, string zigbeeChannel, string applicationVersion, string bootloaderVersion, string graphicsVersion, string audioVersion, string communicationProcessorVersion, DeviceType deviceType, Guid armorDeviceGroupId, bool isEnabled, double antennaPower, RfidMode rfidMode, bool changedGroup, Guid? pairedArmoryDeviceId, short localId)
        {
            _deviceName = deviceName;
            _playerName = playerName;
            _zigbeeChannel = zigbeeChannel;
            _applicationVersion = applicationVersion;
            _bootloaderVersion = bootloaderVersion;
            _graphicsVersion = graphicsVersion;
            _audioVersion = audioVersion;
            _communicationProcessorVersion = communicationProcessorVersion;
            _deviceType = deviceType;
            ArmoryDeviceGroupId = armorDeviceGroupId;
            _isEnabled = isEnabled;
            _antennaPower = antennaPower;
            _rfidMode = rfidMode;
            ChangedGroup = changedGroup;
            _pairedArmoryDeviceId = pairedArmoryDeviceId;
            _localId = localId;
        }

        public Guid ArmoryDeviceGroupId { get; }

        public bool ChangedGroup { get; private set; }

        public void Apply(ArmoryDeviceViewModel armoryDeviceViewModel)
        {
            // Each string is copied only when it is non-null and non-empty, so a change that
            // leaves a field blank keeps the view model's existing value.
            if (!string.IsNullOrEmpty(_deviceName))
            {
                armoryDeviceViewModel.DeviceName = _deviceName;
            }
            if (!string.IsNullOrEmpty(_playerName))
            {
                armoryDeviceViewModel.PlayerName = _playerName;
            }
            if (!string.IsNullOrEmpty(_zigbeeChannel))
            {
                armoryDeviceViewModel.ZigbeeChannel = _zigbeeChannel;
            }
            if (!string.IsNullOrEmpty(_applicationVersion))
            {
                armoryDeviceViewModel.ApplicationVersion = _applicationVersion;
            }
            if (!string.IsNullOrEmpty(_bootloaderVersion))
            {
                armoryDeviceViewModel.BootloaderVersion = _bootloaderVersion;
            }
            if (!string.IsNullOrEmpty(_graphicsVersion))
            {
                armoryDeviceViewModel.GraphicsVersion = _graphicsVersion;
            }
            if (!string.IsNullOrEmpty(_audioVersion))
            {
                armoryDeviceViewModel.AudioVersion = _audioVersion;
            }
            if (!string.IsNullOrEmpty(_communicationProcessorVersion))
            {
                armoryDeviceViewModel.CommunicationProcessorVersion = _communicationProcessorVersion;
            }
            // DeviceType_NONE means the device type is not changed.
            if (!_deviceType.Equals(DeviceType.DeviceType_NONE))
            {
                armoryDeviceViewModel.DeviceType = _deviceType;
            }
            // These fields have no "unset" value and are always written.
            armoryDeviceViewModel.IsEnabled = _isEnabled;
            armoryDeviceViewModel.RfidMode = _rfidMode;
            // Power is applied only from 10 to 30 inclusive. A value of 5 or 31 keeps the current
            // power, while 10 and 30 are accepted.
            if (_antennaPower >= 10 && _antennaPower <= 30)
                armoryDeviceViewModel.AntennaPower = _antennaPower;
            armoryDeviceViewModel.PairedArmoryDeviceId = _pairedArmoryDeviceId;
            // Written through SetLocalId, and always overwritten.
            armoryDeviceViewModel.SetLocalId = _localId;
        }
    }
}
