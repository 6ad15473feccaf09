/*
 * Holds one on/off setting of a device reached through the serial port service. Request reads the
 * device value and stores it with SetValue directly, bypassing the property setter, so reading
 * never starts a write. Changing EnableSlamFire through the setter starts a write, and WriteThread
 * sends the current value and records Success or Error in SettingStatus.
 */
using TalroDor.Desktop.ViewModels.Helpers;
using System.Linq.Expressions;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class SlamFireDeviceSettingViewModel : BaseDeviceSettingViewModel
    {
        public SlamFireDeviceSettingViewModel(ISerialPortService serialPortService)
            : base(serialPortService)
        {
        }

        #region Reactive Properties

        public bool EnableSlamFire
        {
            get { return GetValue<SlamFireDeviceSettingViewModel, bool>(c => c.EnableSlamFire); }
            set
            {
                // Assigning the value it already has returns here, so no write is started; only a
                // real change calls WriteIfToggledStatusToProcessing.
                if (GetValue<SlamFireDeviceSettingViewModel, bool>(c => c.EnableSlamFire) == value)
                    return;

                SetValue<SlamFireDeviceSettingViewModel, bool>(c => c.EnableSlamFire, value);
                WriteIfToggledStatusToProcessing();
            }
        }
        #endregion

        #region BaseDeviceSettingViewModel

        public override void Request()
        {
            ClientSlamFireResponse response = SerialPortService.SendServerRequestSlamFire();

            // A null response throws CombatDesktopException and leaves EnableSlamFire unchanged.
            if (response == null)
                throw new CombatDesktopException($"UNABLE TO GET {nameof(ClientSlamFireResponse)}");

            SetValue<SlamFireDeviceSettingViewModel, bool>(c => c.EnableSlamFire, response.Enabled);
        }

        protected override void WriteThread(object state)
        {
            bool success = SerialPortService.SendServerWriteSlamFire(EnableSlamFire);
            SettingStatus = success ? SettingStatus.Success : SettingStatus.Error;
        }
        #endregion
    }
}
