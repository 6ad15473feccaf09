/*
 * Exposes a device's detonation frequency, in milliseconds, as a bindable setting backed by the
 * serial port service. Request reads the value from the device and assigns it through the
 * property. The setter ignores unchanged values, stores new ones via the base class and calls
 * WriteIfToggledStatusToProcessing. WriteThread, the base class's write hook, sends the value to
 * the device and sets the status from the result.
 */
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;
using System.Linq.Expressions;

namespace TalroDor.Desktop.ViewModels
{
    public class DetonationFrequencyMillisecondsDeviceSettingViewModel : BaseDeviceSettingViewModel
    {
        /// <summary>
        /// The same service instance passed to the base constructor; Request and WriteThread reach
        /// the device through this field.
        /// </summary>
        private readonly ISerialPortService _serialPortService;

        public DetonationFrequencyMillisecondsDeviceSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {
            _serialPortService = serialPortService;
            // Starts the setting in STORED status; the other device settings shown leave the
            // initial status to the base class.
            SetSettingStatus(SettingStatus.STORED);
        }

        public int DetonationFrequencyMilliseconds
        {
            get => GetValue<DetonationFrequencyMillisecondsDeviceSettingViewModel, int>(c => c.DetonationFrequencyMilliseconds);
            set
            {
                // An equal value returns early, so reassigning the current value skips both
                // SetValue and the write attempt.
                if (GetValue<DetonationFrequencyMillisecondsDeviceSettingViewModel, int>(x => x.DetonationFrequencyMilliseconds) == value) return;

                SetValue<DetonationFrequencyMillisecondsDeviceSettingViewModel, int>(c => c.DetonationFrequencyMilliseconds, value);

                WriteIfToggledStatusToProcessing();
            }
        }

        public override void Request()
        {
            ClientAcknowledgeDetonationFrequencyMilliseconds clientAcknowledgeDetonationFrequencyMilliseconds = _serialPortService.SendServerRequestDetonationFrequencyMilliseconds();

            // A null acknowledgement means no value came back; this throws instead of leaving the
            // property at its old value.
            if (clientAcknowledgeDetonationFrequencyMilliseconds is null) throw new CombatDesktopException("UNABLE TO GET DetonationFrequencyMilliseconds");

            // Goes through the property setter, so a received value that differs runs the same
            // write check as a user edit.
            DetonationFrequencyMilliseconds = clientAcknowledgeDetonationFrequencyMilliseconds.DetonationFrequencyMilliseconds;
        }

        protected override void WriteThread(object state)
        {
            bool success = _serialPortService.SendServerWriteDetonationFrequencyMilliseconds(DetonationFrequencyMilliseconds);

            // Success marks the value STORED; failure drops the status back to DISPLAYED.
            SettingStatus = success ? SettingStatus.STORED : SettingStatus.DISPLAYED;
        }
    }
}
