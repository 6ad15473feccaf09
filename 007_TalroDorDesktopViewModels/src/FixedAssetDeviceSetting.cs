/*
 * Holds one device setting, a hit timeout in milliseconds, for the desktop UI. Request reads the
 * value from the device through the serial port service, and the property setter stores each
 * changed value and then calls WriteIfToggledStatusToProcessing. WriteThread sends the stored
 * value back and sets SettingStatus from whether the send succeeded.
 */
using TalroDor.Desktop.ViewModels.Helpers;
using System.Collections.Generic;
using System.Linq.Expressions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class FixedAssetDeviceSetting : BaseDeviceSettingViewModel
    {
        public FixedAssetDeviceSetting(ISerialPortService serialPortService) : base(serialPortService)
        {
            // Values are milliseconds, and 0 is shown as Off; for example, 1000 is shown as "1
            // sec.".
            AvailableTimeoutSettings = new List<CustomDropdownItem<int>>()
            {
                new CustomDropdownItem<int>(0, DisplayResources.Off),
                new CustomDropdownItem<int>(100, "100 ms"),
                new CustomDropdownItem<int>(500, "500 ms"),
                new CustomDropdownItem<int>(1000, "1 sec."),
                new CustomDropdownItem<int>(5000, "5 sec."),
                new CustomDropdownItem<int>(15000, "15 sec."),
                new CustomDropdownItem<int>(30000, "30 sec.")
            };
        }

        public int HitTimeout
        {
            get { return GetValue((FixedAssetDeviceSetting c) => c.HitTimeout); }
            set
            {
                // Equal values return early, so an unchanged value is neither stored nor passed to
                // WriteIfToggledStatusToProcessing.
                if (value == GetValue((FixedAssetDeviceSetting c) => c.HitTimeout)) return;
                SetValue((FixedAssetDeviceSetting c) => c.HitTimeout, value);
                WriteIfToggledStatusToProcessing();
            }
        }

        public List<CustomDropdownItem<int>> AvailableTimeoutSettings { get; }

        public override void Request()
        {
            var response = SerialPortService.SendServerRequestFixedAsset();
            // A null response throws, so HitTimeout keeps its old value.
            if (response == null)
                throw new CombatDesktopException("UNABLE TO REQUEST ClientFixedAssetResponse");
            // This goes through the setter, so a read value that differs also calls
            // WriteIfToggledStatusToProcessing.
            HitTimeout = response.TimeoutMilliseconds;
        }

        protected override void WriteThread(object state)
        {
            // HitTimeout is read when this runs, not when the write was started.
            bool success = SerialPortService.SendServerWriteFixedAsset(HitTimeout);
            SettingStatus = success ? SettingStatus.Success : SettingStatus.Error;
        }
    }
}
