/*
 * Reads the device's status reply and exposes it both whole and as separate bindable fields:
 * Zigbee address, radio frequency id, mileage and the laser flag. It has no setter logic and no
 * write path; Request only pulls data from the device.
 */
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using System.Linq.Expressions;

namespace TalroDor.Desktop.ViewModels
{
    public class DeviceStatusSettingViewModel : BaseDeviceSettingViewModel
    {
        public DeviceStatusSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {
            // An ExecutionIndex of 1 fixes where this setting falls in DeviceSettingsCollection's
            // ascending request order.
            ExecutionIndex = 1;
        }

        public ClientStatusResponse ClientStatusResponse
        {
            get => GetValue<DeviceStatusSettingViewModel, ClientStatusResponse>(c => c.ClientStatusResponse);
            set => SetValue<DeviceStatusSettingViewModel, ClientStatusResponse>(c => c.ClientStatusResponse, value);
        }

        public long? Mileage
        {
            get => GetValue<DeviceStatusSettingViewModel, long?>(c => Mileage);
            set => SetValue<DeviceStatusSettingViewModel, long?>(c => c.Mileage, value);
        }

        public string ShortRangeRadioFrequencyId
        {
            get => GetValue<DeviceStatusSettingViewModel, string>(c => ShortRangeRadioFrequencyId);
            set => SetValue<DeviceStatusSettingViewModel, string>(c => c.ShortRangeRadioFrequencyId, value);
        }

        public string ZigbeeAddress
        {
            get => GetValue<DeviceStatusSettingViewModel, string>(c => ZigbeeAddress);
            set => SetValue<DeviceStatusSettingViewModel, string>(c => c.ZigbeeAddress, value);
        }

        public bool Has785NanoMeterLaser
        {
            get => GetValue<DeviceStatusSettingViewModel, bool>(c => Has785NanoMeterLaser);
            set => SetValue<DeviceStatusSettingViewModel, bool>(c => c.Has785NanoMeterLaser, value);
        }

        public override void Request()
        {
            ClientStatusResponse clientStatusResponse = SerialPortService.SendServerStatusCommand();

            // Throws before any property is assigned, so a failed request leaves all previous
            // values intact.
            if (clientStatusResponse is null) throw new CombatDesktopException("UNABLE TO GET ClientStatusResponse");

            // The whole reply is stored first, and the four fields below are copied from it. They
            // stay as copied until the next Request.
            ClientStatusResponse = clientStatusResponse;

            // ZigbeeAddress takes the reply's ZigbeeId.
            ZigbeeAddress = ClientStatusResponse.ZigbeeId;
            ShortRangeRadioFrequencyId = ClientStatusResponse.ShortRangeRadioFrequencyId;
            Mileage = ClientStatusResponse.Mileage;
            Has785NanoMeterLaser = ClientStatusResponse.Has785NanoMeterLaser;
        }
    }
}
