/*
 * Handles the device's detonation time in milliseconds with the same read/write pattern as the
 * frequency setting. It reaches the device through the base class's SerialPortService property
 * instead of its own field. It leaves the initial status to the base constructor.
 */
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.IO.Ports.Services;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class DetonationMillisecondsDeviceSettingViewModel : BaseDeviceSettingViewModel
    {
        public DetonationMillisecondsDeviceSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {
        }

        public int DetonationMilliseconds
        {
            get => GetValue<DetonationMillisecondsDeviceSettingViewModel, int>(c => c.DetonationMilliseconds);
            set
            {
                // Returning on an equal value keeps a repeated assignment from reaching SetValue
                // or starting another write.
                if (GetValue<DetonationMillisecondsDeviceSettingViewModel, int>(x => x.DetonationMilliseconds) == value) return;

                SetValue<DetonationMillisecondsDeviceSettingViewModel, int>(c => c.DetonationMilliseconds, value);

                WriteIfToggledStatusToProcessing();
            }
        }

        public override void Request()
        {
            var clientAcknowledgeDetonationMilliseconds = SerialPortService.SendServerRequestDetonationMilliseconds();

            // A null reply throws before the property is touched, so the previous value stays in
            // place.
            if(clientAcknowledgeDetonationMilliseconds is null) throw new CombatDesktopException("UNABLE TO GET ClientAcknowledgeDetonationMilliseconds");

            DetonationMilliseconds = clientAcknowledgeDetonationMilliseconds.DetonationMilliseconds;
        }

        protected override void WriteThread(object state)
        {
            bool success = SerialPortService.SendServerWriteDetonationMilliseconds(DetonationMilliseconds);

            // The status reflects the write result: STORED when the device accepted the value,
            // DISPLAYED otherwise.
            SettingStatus = success ? SettingStatus.STORED : SettingStatus.DISPLAYED;
        }
    }
}
