/*
 * Reads and writes a device's arming time in milliseconds through the serial port service. Request
 * loads the current value into ArmingMilliseconds. WriteThread sends it back and stores the
 * outcome in SettingStatus.
 */
using System.Linq.Expressions;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.IO.Ports.Services;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class ArmingMillisecondsDeviceSettingViewModel : BaseDeviceSettingViewModel
    {
        public ArmingMillisecondsDeviceSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {
        }

        public int ArmingMilliseconds
        {
            get => GetValue<ArmingMillisecondsDeviceSettingViewModel, int>(c => c.ArmingMilliseconds);
            set
            {
                // Equal values return early, so WriteIfToggledStatusToProcessing runs only when
                // the number changes.
                if (GetValue<ArmingMillisecondsDeviceSettingViewModel, int>(x => x.ArmingMilliseconds) == value)
                    return;

                SetValue<ArmingMillisecondsDeviceSettingViewModel, int>(c => c.ArmingMilliseconds, value);
                WriteIfToggledStatusToProcessing();
            }
        }

        public override void Request()
        {
            var clientAcknowledgeArmingMilliseconds = SerialPortService.SendServerRequestArmingMilliseconds();
            if (clientAcknowledgeArmingMilliseconds == null)
                throw new CombatDesktopException("UNABLE TO GET ArmingMilliseconds");
            // Assigned through the setter, so a new value also triggers
            // WriteIfToggledStatusToProcessing.
            ArmingMilliseconds = clientAcknowledgeArmingMilliseconds.ArmingMilliseconds;
        }

        protected override void WriteThread(object state)
        {
            bool success = SerialPortService.SendServerWriteArmingMilliseconds(ArmingMilliseconds);

            SettingStatus = success ? SettingStatus.Set : SettingStatus.SetFailed;
        }
    }
}
