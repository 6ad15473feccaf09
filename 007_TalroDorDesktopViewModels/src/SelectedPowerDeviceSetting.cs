/*
 * Shows a two-choice power mode, battery or wall, for a connected device, and reads and writes it
 * through the serial port service. The legacy flag given at construction picks one of two command
 * sets for the whole lifetime of the object. Request maps the device's boolean reply to one of the
 * two display strings, with true meaning wall mode. Changing the selection stores the value and
 * then calls WriteIfToggledStatusToProcessing. WriteThread sends the choice, resets the device and
 * reports Complete or Error.
 */
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.IO.Ports.Services;

namespace TalroDor.Desktop.ViewModels
{
    public class SelectedPowerDeviceSetting : BaseDeviceSettingViewModel
    {
        /// <summary>
        /// Setting number passed to SendServerWriteSetting on the non-legacy path.
        /// </summary>
        private const int UsbOperationSettingNumberForWirelessTargetAndRespawnPod = 7;

        /// <summary>
        /// Picks between the USB-operation commands (true) and the generic settings commands
        /// (false). It is only set in the constructor.
        /// </summary>
        private bool _isLegacy;

        public SelectedPowerDeviceSetting(ISerialPortService serialPortService, bool isLegacy)
            : base(serialPortService)
        {
            _isLegacy = isLegacy;
        }

        /// <summary>
        /// Builds a new array on each read, in the order battery, then wall.
        /// </summary>
        public string[] AvailablePowerSettings
        {
            get
            {
                return new[]
                {
                    PelbeNo.Common.Languages.DisplayResources.BatteryMode,
                    PelbeNo.Common.Languages.DisplayResources.WallMode,
                };
            }
        }

        public string SelectedPowerSetting
        {
            get
            {
                return GetValue<SelectedPowerDeviceSetting, string>(c => c.SelectedPowerSetting);
            }
            set
            {
                // Returning early when the value is unchanged means that reassigning the same
                // string does not start another write.
                if (value == GetValue<SelectedPowerDeviceSetting, string>(c => c.SelectedPowerSetting))
                {
                    return;
                }

                SetValue<SelectedPowerDeviceSetting, string>(c => c.SelectedPowerSetting, value);

                // Runs after the store, so a write started here sees the new selection.
                WriteIfToggledStatusToProcessing();
            }
        }

        public override void Request()
        {
            // Records whether a selection existed before this read. On the first Request the
            // setting is still null, so controllerOff is true and no reset is sent.
            bool controllerOff = string.IsNullOrEmpty(SelectedPowerSetting);

            if (_isLegacy)
            {
                var response = SerialPortService.SendServerGetUsbOperation();

                if (!response.HasValue)
                {
                    throw new CombatDesktopException("UNABLE TO GET ClientRequestUsbOperationResponse");
                }

                // Assigning through the setter means that a value different from the current one
                // also calls WriteIfToggledStatusToProcessing.
                SelectedPowerSetting = response.Value ? PelbeNo.Common.Languages.DisplayResources.WallMode : PelbeNo.Common.Languages.DisplayResources.BatteryMode;
            }
            else
            {
                var response = SerialPortService.SendServerGetSettings();

                // Either a missing response or a missing Enabled flag counts as failure and
                // throws.
                if (response == null || response.Enabled == null)
                {
                    throw new CombatDesktopException("UNABLE TO GET ClientAcknowledgeSettingUsbOperation");
                }

                SelectedPowerSetting = response.Enabled.Value ? PelbeNo.Common.Languages.DisplayResources.WallMode : PelbeNo.Common.Languages.DisplayResources.BatteryMode;
            }

            // The device is reset only when a selection was already present before the read.
            if (!controllerOff)
            {
                SerialPortService.SendServerReset();
            }
        }

        protected override void WriteThread (object state)
        {
            if (_isLegacy)
            {
                // Sends true only for wall mode; battery mode or no selection sends false.
                var success = SerialPortService.SendServerSetUsbOperation(SelectedPowerSetting == PelbeNo.Common.Languages.DisplayResources.WallMode);

                if (!success)
                {
                    SetSettingStatus(SettingStatus.Error);
                    return;
                }
            }
            else
            {
                // Only the setting number is sent, and the reply's Enabled flag is then mapped
                // back into the selection the same way Request maps it.
                var response = SerialPortService.SendServerWriteSetting(UsbOperationSettingNumberForWirelessTargetAndRespawnPod);

                if (response == null || response.Enabled == null)
                {
                    SetSettingStatus(SettingStatus.Error);
                    return;
                }

                SelectedPowerSetting = response.Enabled.Value ? PelbeNo.Common.Languages.DisplayResources.WallMode : PelbeNo.Common.Languages.DisplayResources.BatteryMode;
            }

            // Both paths reset the device after a successful write and before the status is marked
            // Complete.
            SerialPortService.SendServerReset();

            SetSettingStatus(SettingStatus.Complete);
        }
    }
}
