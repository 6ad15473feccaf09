/*
 * Connects the device's magazine size setting to the serial port service. Request reads the value
 * and assigns it through the setter. A changed value calls the base
 * WriteIfToggledStatusToProcessing and then stores the value. WriteThread sends the stored size
 * and records the outcome in SettingStatus.
 */
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;
using TalroDor.Desktop.ViewModels.Helpers;

namespace TalroDor.Desktop.ViewModels
{
    public class MagazineSizeDeviceSettingViewModel : BaseDeviceSettingViewModel
    {
        public MagazineSizeDeviceSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {
        }

        public int MagazineSize
        {
            get => GetValue<MagazineSizeDeviceSettingViewModel, int>(c => c.MagazineSize);
            set
            {
                // An unchanged value returns early, so nothing further happens.
                if (value == GetValue<MagazineSizeDeviceSettingViewModel, int>(x => x.MagazineSize))
                {
                    return;
                }

                // Called before SetValue, so it runs while MagazineSize still holds the previous
                // value. This order is the reverse of the IrLedOuput setter's.
                WriteIfToggledStatusToProcessing();
                SetValue<MagazineSizeDeviceSettingViewModel, int>(c => c.MagazineSize, value);
            }
        }

        public override void Request()
        {
            var result = SerialPortService.SendServerRequestMagazineSize();
            if (result == null)
            {
                throw new CombatDesktopException("UNABLE TO REQUEST ClientMagazineSizeResponse");
            }

            // Goes through the setter, so a size that differs from the current one also calls
            // WriteIfToggledStatusToProcessing.
            MagazineSize = result.MagazineSize;
        }

        protected override void WriteThread(object state)
        {
            // Sends whatever MagazineSize holds when WriteThread runs; a false result sets Error.
            var success = SerialPortService.SendServerWriteMagazineSize(MagazineSize);
            SettingStatus = success ? SettingStatus.Good : SettingStatus.Error;
        }
    }
}
