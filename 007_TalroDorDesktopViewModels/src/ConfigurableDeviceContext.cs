/*
 * Gives the view model factory a narrow view of an UpdateDeviceViewModel. Each property reads the
 * wrapped object at access time, so the values reflect its current state rather than a snapshot.
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.UsbDevice;

namespace TalroDor.Desktop.ViewModels
{
    public class ConfigurableDeviceContext
    {
        private readonly UpdateDeviceViewModel _updateDeviceViewModel;

        public ConfigurableDeviceContext(UpdateDeviceViewModel updateDeviceViewModel)
        {
            _updateDeviceViewModel = updateDeviceViewModel;
        }
        
        /// <summary>
        /// Taken from the reported software information, not from the update view model's own
        /// DeviceType.
        /// </summary>
        public DeviceType DeviceType => DeviceSoftwareInformation.DeviceType;
        public ITcpCommunicator TcpCommunicator => _updateDeviceViewModel.TcpCommunicator;
        public IDeviceSoftwareInformation DeviceSoftwareInformation => _updateDeviceViewModel.DeviceSoftwareInformation;

        public IFentetroCommunicator SerialPortCommunicator => _updateDeviceViewModel.SerialPortCommunicator;
        public IUsbHidCommunicator UsbHidCommunicator => _updateDeviceViewModel.UsbHidCommunicator;
        public string IpAddress => _updateDeviceViewModel.IpAddress;

        /// <summary>
        /// Reads the name from the configurable view model held by the wrapped object.
        /// </summary>
        public string DeviceName => _updateDeviceViewModel.ConfigurableDeviceViewModel.DeviceName;
    }
}
