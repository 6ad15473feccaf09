/*
 * Switches the IR laser module between the 980 and 785 modes. Reading and writing both use
 * SendServerWriteLaserSet: Request passes null and takes the mode from the reply, while
 * WriteThread passes Mode. A write whose reply carries a mode is followed by a reset to
 * SoftwareState.Normal. A successful write ends by disconnecting the device.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows;
using System.Linq.Expressions;

namespace TalroDor.Desktop.ViewModels
{
	public class LaserModeSettingViewModel : BaseDeviceSettingViewModel
	{
		public LaserModeSettingViewModel(ISerialPortService serialPortService)
			: base(serialPortService)
		{
		}

		public EnumDisplay<IrLaserModuleMode>[] AvailableLaserModes =>
			new EnumDisplay<IrLaserModuleMode>[]
			 {
				 new EnumDisplay<IrLaserModuleMode>(IrLaserModuleMode._980, DisplayResources.LaserModule980),
				 new EnumDisplay<IrLaserModuleMode>(IrLaserModuleMode._785, DisplayResources.LaserModule785),
			 };

		/// <summary>
		/// The mode is nullable, and Request only assigns it when the device reply carries a mode.
		/// </summary>
		public IrLaserModuleMode? Mode
		{
			get => GetValue<LaserModeSettingViewModel, IrLaserModuleMode?>(x => x.Mode);
			set
			{
				if (GetValue<LaserModeSettingViewModel, IrLaserModuleMode?>(x => x.Mode) == value) return;
				SetValue<LaserModeSettingViewModel, IrLaserModuleMode?>(x => x.Mode, value);
				WriteIfToggledStatusToProcessing();
			}
		}

		public override void Request()
		{
			// Passing a null mode turns this call into a query here, and only the Mode in the
			// reply is used.
			ClientLaserSetResponse clientRequestLaserCapacityResponse = SerialPortService.SendServerWriteLaserSet(default(IrLaserModuleMode?));
			if (clientRequestLaserCapacityResponse != default(ClientLaserSetResponse) &&
				clientRequestLaserCapacityResponse.Mode.HasValue)
			{
				Mode = clientRequestLaserCapacityResponse.Mode;
			}
		}

		protected override void WriteThread(object state)
		{
			ClientLaserSetResponse clientsAcknowledgeSettingUsbOperation = SerialPortService.SendServerWriteLaserSet(Mode);
			if (clientsAcknowledgeSettingUsbOperation != default(ClientLaserSetResponse) &&
				clientsAcknowledgeSettingUsbOperation.Mode.HasValue)
			{
				SerialPortService.SendServerReset(SoftwareState.Normal);
			}

			// Success also requires the reported mode to differ from the enum's default value, so
			// such a reply counts as Fail even though the reset was already sent.
			SettingStatus = clientsAcknowledgeSettingUsbOperation != default(ClientLaserSetResponse) &&
				clientsAcknowledgeSettingUsbOperation.Mode.HasValue &&
				clientsAcknowledgeSettingUsbOperation.Mode.Value != default(IrLaserModuleMode)
				? PelbeNo.Windows.Enums.SettingStatus.Success :
				PelbeNo.Windows.Enums.SettingStatus.Fail;

			if(SettingStatus == PelbeNo.Windows.Enums.SettingStatus.Success) 
				SerialPortService.DisconnectDevice();
		}
	}
}
