/*
 * Holds a team color setting that is read from and written to a device through the serial port
 * service. Request loads the color, the TeamColor setter passes real changes to
 * WriteIfToggledStatusToProcessing, and WriteThread sends the current color and sets SettingStatus
 * from the outcome.
 */
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;
using TeamColor = PelbeNo.Common.Enums.TeamColor;

namespace TalroDor.Desktop.ViewModels
{
    public class TeamColorSettingViewModel : BaseDeviceSettingViewModel
    {
        public TeamColorSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {
        }


        public TeamColor TeamColor
        {
            get => this.GetValue<TeamColorSettingViewModel, TeamColor>(c => c.TeamColor);
            set
            {
                // Equal values return early, so only an actual change reaches the write trigger.
                if (this.GetValue<TeamColorSettingViewModel, TeamColor>(x => x.TeamColor) == value) return;
                this.SetValue<TeamColorSettingViewModel, TeamColor>(c => c.TeamColor, value);
                this.WriteIfToggledStatusToProcessing();
            }
        }

        public override void Request()
        {
            ClientAcknowledgeRedGreenBlue messageResponse = this.SerialPortService.SendServerRequestRedGreenBlue();
            // A null response throws CombatDesktopException instead of leaving the old color in
            // place.
            if (messageResponse == null)
                throw new CombatDesktopException("UNABLE TO GET RedGreenBlue");

            // Assigned through the property, so a color that differs also goes through
            // WriteIfToggledStatusToProcessing.
            this.TeamColor = messageResponse.TeamColor;
        }

        protected override void WriteThread(object state)
        {
            bool result = this.SerialPortService.SendServerWriteRedGreenBlue(this.TeamColor);
            // A failed write is reported as ProcessingError.
            this.SettingStatus = result ? SettingStatus.Good : SettingStatus.ProcessingError;
        }
    }
}
