/*
 * Runs the same read and write cycle as the grip trigger view model, but for TriggerType.Half and
 * with a shorter list of modes. Request loads the mode from the device and throws if no reply
 * comes. Setting Mode to a new value calls WriteIfToggledStatusToProcessing, and WriteThread
 * writes Mode back and records Success or Fail.
 */
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using System;
using System.Linq.Expressions;
using PelbeNo.Windows;

namespace TalroDor.Desktop.ViewModels
{
	public class HalfTriggerSettingViewModel : BaseDeviceSettingViewModel
	{
		public HalfTriggerSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
		{
			ExecutionIndex = 0;
		}

		/// <summary>
		/// Only None, Laser and Flashlight are offered for the half trigger, and a new array is
		/// created on each access.
		/// </summary>
		public EnumDisplay<TriggerEffectMode>[] AvailableTriggerModes =>
			new EnumDisplay<TriggerEffectMode>[]
			 {
				 new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.None, DisplayResources.None),
				 new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.Laser, DisplayResources.Laser),
				 new EnumDisplay<TriggerEffectMode>(TriggerEffectMode.Flashlight, DisplayResources.Flashlight)
			 };

		public TriggerEffectMode Mode
		{
			get => GetValue<HalfTriggerSettingViewModel, TriggerEffectMode>(c => c.Mode);
			set
			{
				if (GetValue<HalfTriggerSettingViewModel, TriggerEffectMode>(x => x.Mode) == value) return;
				SetValue<HalfTriggerSettingViewModel, TriggerEffectMode>(c => c.Mode, value);
				WriteIfToggledStatusToProcessing();
			}
		}

		public override void Request()
		{
			ClientTriggerSettingResponse clientRequestTriggerEquipSettingResponse =
				SerialPortService.SendServerGetTriggerSetting(TriggerType.Half);
			// A reply equal to the response type's default is treated as no answer, and the
			// exception is thrown before Mode is touched.
			if (clientRequestTriggerEquipSettingResponse == default(ClientTriggerSettingResponse))
				throw new Helpers.CombatDesktopException("UNABLE TO GET Half Trigger Setting");
			Mode = clientRequestTriggerEquipSettingResponse.Mode;
		}

		protected override void WriteThread(object state)
		{
			ClientTriggerWriteSettingResponse clientRequestTriggerSettingResponse =
				SerialPortService.SendServerWriteTriggerSetting(TriggerType.Half, Mode);
			// Fail covers both a missing reply and a reply whose Success is not true.
			SettingStatus = (clientRequestTriggerSettingResponse != default(ClientTriggerWriteSettingResponse) &&
				clientRequestTriggerSettingResponse.Success == true) ?
				PelbeNo.Windows.Enums.SettingStatus.Success :
				PelbeNo.Windows.Enums.SettingStatus.Fail;
		}
	}
}
