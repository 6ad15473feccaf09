/*
 * Controls whether a device ignores its magazine, using one of two protocols chosen by the
 * DeviceType given at construction. Torreador, ReachTrigger, StealthTriggerL785 and GripTrigger
 * use the general settings commands, and every other type uses the dedicated magazine-ignore
 * commands. Request stores the reply with SetValue directly, so loading never reaches
 * WriteIfToggledStatusToProcessing, while user changes through the setter do. Rewrite lets callers
 * repeat the write on a thread-pool thread.
 */
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice;
using System.Threading;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace TalroDor.Desktop.ViewModels
{
	public class MagazineIgnoreDeviceSettingViewModel : BaseDeviceSettingViewModel
	{
		/// <summary>
		/// This is the switch number sent to SendServerWriteSetting for the settings-based device
		/// types.
		/// </summary>
		private const int UnlimitedAmmoSettingsSwitch = 3;
		private DeviceType DeviceType { get; }
		public MagazineIgnoreDeviceSettingViewModel(ISerialPortService serialPortService, DeviceType deviceType) : base(serialPortService)
		{
			DeviceType = deviceType;

		}


		public bool IgnoreMagazine
		{
			get => GetValue<MagazineIgnoreDeviceSettingViewModel, bool>(c => c.IgnoreMagazine);
			set
			{
				if (GetValue<MagazineIgnoreDeviceSettingViewModel, bool>(c => c.IgnoreMagazine) == value) return;
				SetValue<MagazineIgnoreDeviceSettingViewModel, bool>(c => c.IgnoreMagazine, value);
				WriteIfToggledStatusToProcessing();
			}
		}

		public override void Request()
		{
			if (DeviceType == DeviceType.Torreador || DeviceType == DeviceType.ReachTrigger || DeviceType == DeviceType.StealthTriggerL785 || DeviceType == DeviceType.GripTrigger)
			{
				ClientAcknowledgeSettingUsbOperation clientMagazineIgnoreResponse = SerialPortService.SendServerGetSettings();
				if (clientMagazineIgnoreResponse == null)
					throw new Helpers.CombatDesktopException("UNABLE TO GET ClientMagazineIgnoreResponse");
				// A null UnlimitedAmmo reads as false.
				SetValue<MagazineIgnoreDeviceSettingViewModel, bool>(c => c.IgnoreMagazine, clientMagazineIgnoreResponse.UnlimitedAmmo.GetValueOrDefault());
			}
			else
			{
				ClientMagazineIgnoreResponse clientMagazineIgnoreResponse = SerialPortService.SendServerMagazineIgnoreRequest();
				if (clientMagazineIgnoreResponse == null)
					throw new Helpers.CombatDesktopException("UNABLE TO GET ClientMagazineIgnoreResponse");
				SetValue<MagazineIgnoreDeviceSettingViewModel, bool>(c => c.IgnoreMagazine, clientMagazineIgnoreResponse.Enabled.GetValueOrDefault());
			}
		}

		protected override void WriteThread(object state)
		{
			if (DeviceType == DeviceType.Torreador || DeviceType == DeviceType.ReachTrigger || DeviceType == DeviceType.StealthTriggerL785 || DeviceType == DeviceType.GripTrigger)
			{
				// This branch sends only the switch number, not IgnoreMagazine, and any non-null
				// reply counts as Success.
				ClientAcknowledgeSettingUsbOperation clientAcknowledgeSettingUsbOperation = SerialPortService.SendServerWriteSetting(UnlimitedAmmoSettingsSwitch);
				SettingStatus = (clientAcknowledgeSettingUsbOperation != null) ? PelbeNo.Windows.Enums.SettingStatus.Success : PelbeNo.Windows.Enums.SettingStatus.Fail;
			}
			else
			{
				ClientMagazineIgnoreResponse clientMagazineIgnoreResponse = SerialPortService.SendServerWriteMagazineIgnore(IgnoreMagazine);
				SettingStatus = (clientMagazineIgnoreResponse != null) ? PelbeNo.Windows.Enums.SettingStatus.Success : PelbeNo.Windows.Enums.SettingStatus.Fail;
			}
		}

		public void Rewrite()
		{
			// Rewrite returns at once, and WriteThread runs with a null state and sets
			// SettingStatus later on a pool thread.
			ThreadPool.QueueUserWorkItem(WriteThread);
		}
	}
}
