/*
 * Connects the device's local ID to the serial port service. A changed LocalId is written at once
 * by Rewrite, which queues WriteThread on the thread pool, with no toggle check. Request stores
 * the device's InfraredId with SetValue directly, so loading the value does not queue a write.
 */
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;
using TalroDor.Desktop.ViewModels.Helpers;

namespace TalroDor.Desktop.ViewModels
{
    public class LocalIdDeviceSettingViewModel : BaseDeviceSettingViewModel
    {
        public LocalIdDeviceSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {
            ExecutionIndex = 0;
        }

        public short LocalId
        {
            get => GetValue<LocalIdDeviceSettingViewModel, short>(c => c.LocalId);
            set
            {
                // An unchanged value returns early and no write is queued.
                if (GetValue<LocalIdDeviceSettingViewModel, short>(x => x.LocalId) == value)
                {
                    return;
                }

                SetValue<LocalIdDeviceSettingViewModel, short>(c => c.LocalId, value);
                // Every real change queues its own write, so rapid edits can each send a write.
                Rewrite();
            }
        }

        public override void Request()
        {
            var result = SerialPortService.SendServerRequestLocalId();
            if (result == null)
            {
                // A null reply means the read failed, and it surfaces as CombatDesktopException.
                throw new CombatDesktopException("UNABLE TO GET ClientLocalIdResponse");
            }

            SetValue<LocalIdDeviceSettingViewModel, short>(c => c.LocalId, result.InfraredId);
        }

        protected override void WriteThread(object state)
        {
            var success = SerialPortService.SendServerWriteLocalId(LocalId);
            // Runs on a thread-pool thread and reads LocalId at that moment; the outcome is
            // recorded in SettingStatus.
            SettingStatus = success ? SettingStatus.Good : SettingStatus.Error;
        }

        public void Rewrite()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(WriteThread);
        }
    }
}
