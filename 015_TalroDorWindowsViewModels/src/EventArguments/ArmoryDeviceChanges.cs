/*
 * Holds the new values for one device and copies them onto an ArmoryDeviceViewModel. Apply treats
 * null or empty strings and DeviceType.Invalid as "no change", so a partial update only touches
 * the fields it carries.
 */
namespace TalroDor.Windows.ViewModels.EventArguments {
    using global::PelbeNo.Common.Enums;
    public class ArmoryDeviceChanges {
        private readonly string _applicationVersion;
        private readonly string _audioVersion;
        private readonly string _bootloaderVersion;
        private readonly string _communicationProcessorVersion;
        private readonly DeviceType _deviceType;
        private readonly string _graphicsVersion;
        private readonly string _name;
        private readonly string _zigbeeChannel;

        public ArmoryDeviceChanges(string name, string zigbeeChannel, string applicationVersion, string bootloaderVersion, string graphicsVersion, string audioVersion, string communicationProcessorVersion, DeviceType deviceType) {
            _name = name;
            _zigbeeChannel = zigbeeChannel;
            _applicationVersion = applicationVersion;
            _bootloaderVersion = bootloaderVersion;
            _graphicsVersion = graphicsVersion;
            _audioVersion = audioVersion;
            _communicationProcessorVersion = communicationProcessorVersion;
            _deviceType = deviceType;
        }

        /// <summary>
        /// For example, a change built with only a name of "Bay 2" sets DeviceName and leaves every
        /// version, the channel, and the type as they were.
        /// </summary>
        public void Apply(ArmoryDeviceViewModel armoryDeviceViewModel) {
            if (!string.IsNullOrEmpty(_name))
                armoryDeviceViewModel.DeviceName = _name;

            if (!string.IsNullOrEmpty(_zigbeeChannel))
                armoryDeviceViewModel.ZigbeeChannel = _zigbeeChannel;

            if (!string.IsNullOrEmpty(_applicationVersion))
                armoryDeviceViewModel.ApplicationVersion = _applicationVersion;

            if (!string.IsNullOrEmpty(_bootloaderVersion))
                armoryDeviceViewModel.BootloaderVersion = _bootloaderVersion;

            if (!string.IsNullOrEmpty(_graphicsVersion))
                armoryDeviceViewModel.GraphicsVersion = _graphicsVersion;

            if (!string.IsNullOrEmpty(_audioVersion))
                armoryDeviceViewModel.AudioVersion = _audioVersion;

            if (!string.IsNullOrEmpty(_communicationProcessorVersion))
                armoryDeviceViewModel.CommunicationProcessorVersion = _communicationProcessorVersion;

            // The device type is overwritten only when it is not Invalid.
            if (!_deviceType.Equals(DeviceType.Invalid))
                armoryDeviceViewModel.DeviceType = _deviceType;
        }
    }
}
