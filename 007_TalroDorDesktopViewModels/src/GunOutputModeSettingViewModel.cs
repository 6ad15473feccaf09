/*
 * Exposes the device's gun output mode as a setting with the same read/write pattern as the other
 * device settings. Request reads the IR mode reply and assigns its GunOutputMode through the
 * property. Changes then go through WriteIfToggledStatusToProcessing. WriteThread sends the mode
 * and sets STORED or DISPLAYED from the result.
 */
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;
using System.Linq.Expressions;

namespace TalroDor.Desktop.ViewModels
{
    public class GunOutputModeSettingViewModel : BaseDeviceSettingViewModel
    {
        public GunOutputModeSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {
        }

        /// <summary>
        /// A new array of new EnumDisplay items is built on every read, listing Easy, Medium and
        /// Hard in that order with their display texts.
        /// </summary>
        public EnumDisplay<GunOutputMode>[] AvailableGunOutputModes => new[]
        {
            new EnumDisplay<GunOutputMode>(GunOutputMode.Easy, DisplayResources.Easy),
            new EnumDisplay<GunOutputMode>(GunOutputMode.Medium, DisplayResources.Medium),
            new EnumDisplay<GunOutputMode>(GunOutputMode.Hard, DisplayResources.Hard)
        };

        public GunOutputMode GunOutputMode
        {
            get => GetValue<GunOutputModeSettingViewModel, GunOutputMode>(c => c.GunOutputMode);
            set
            {
                // An unchanged mode returns early, so no SetValue or write attempt follows.
                if (GetValue<GunOutputModeSettingViewModel, GunOutputMode>(x => x.GunOutputMode) == value) return;

                SetValue<GunOutputModeSettingViewModel, GunOutputMode>(c => c.GunOutputMode, value);

                WriteIfToggledStatusToProcessing();
            }
        }

        public override void Request()
        {
            ClientIrModeResponse clientHeroBlastIrModeResponse = SerialPortService.SendServerIrModeRequest();

            // A null reply throws and leaves the current mode untouched.
            if (clientHeroBlastIrModeResponse is null) throw new CombatDesktopException("UNABLE TO GET clientHeroBlastIrModeResponse");

            GunOutputMode = clientHeroBlastIrModeResponse.GunOutputMode;
        }

        protected override void WriteThread(object state)
        {
            // Sends the mode currently held by the property, read at the time this write runs.
            bool success = SerialPortService.ServerWriteHeroBlastIrModeRequest(GunOutputMode);

            SettingStatus = success ? SettingStatus.STORED : SettingStatus.DISPLAYED;
        }
    }
}
