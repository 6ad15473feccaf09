/*
 * Reads and writes the grip trigger's effect mode over the serial port service. Request fetches
 * the Grip setting and pushes the mode through the Mode setter, which hands changed values to
 * WriteIfToggledStatusToProcessing from the base class. WriteThread sends the current Mode back
 * and turns the reply into SettingStatus.
 */
using System.Linq.Expressions;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace TalroDor.Desktop.ViewModels
{
	public class GripTriggerSettingViewModel : BaseDeviceSettingViewModel
	{
		public GripTriggerSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
		{
			ExecutionIndex = 0;
		}

		/// <summary>
		/// A new array is built on every read, and the grip trigger lists six modes, where the half
		/// trigger lists three.
		/// </summary>
		public EnumDisplay<TriggerEffectMode>[] AvailableTriggerModes =>
			new EnumDisplay<TriggerEffectMode>[]
			 {
				 new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.None, DisplayResources.None),
				 new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.Laser, DisplayResources.Laser),
				 new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.Flashlight, DisplayResources.Flashlight),
				 new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.Class, DisplayResources.Class),
				 new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.Shield, DisplayResources.Shield),
				 new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.TwoHand, DisplayResources.TwoHand)
			 };

		public TriggerEffectMode Mode
		{
			get => GetValue<GripTriggerSettingViewModel, TriggerEffectMode>(c => c.Mode);
			set
			{
				// Equal values return early, so assigning the same mode again triggers no write.
				if (GetValue<GripTriggerSettingViewModel, TriggerEffectMode>(x => x.Mode) == value) return;
				SetValue<GripTriggerSettingViewModel, TriggerEffectMode>(c => c.Mode, value);
				WriteIfToggledStatusToProcessing();
			}
		}

		public override void Request()
		{
			ClientTriggerSettingResponse clientRequestTriggerEquipSettingResponse =
				SerialPortService.SendServerGetTriggerSetting(TriggerType.Grip);
			if (clientRequestTriggerEquipSettingResponse == default(ClientTriggerSettingResponse))
				throw new Helpers.CombatDesktopException("UNABLE TO GET Grip Trigger Setting");
			// This goes through the setter, so a mode that differs from the stored one also
			// reaches WriteIfToggledStatusToProcessing.
			Mode = clientRequestTriggerEquipSettingResponse.Mode;
		}

		protected override void WriteThread(object state)
		{
			ClientTriggerWriteSettingResponse clientRequestTriggerSettingResponse =
				SerialPortService.SendServerWriteTriggerSetting(TriggerType.Grip, Mode);
			// Success needs both a reply other than the type's default and Success == true, so a
			// missing reply counts as Fail.
			SettingStatus = (clientRequestTriggerSettingResponse != default(ClientTriggerWriteSettingResponse) &&
				clientRequestTriggerSettingResponse.Success == true) ?
				PelbeNo.Windows.Enums.SettingStatus.Success :
				PelbeNo.Windows.Enums.SettingStatus.Fail;
		}
	}
}
