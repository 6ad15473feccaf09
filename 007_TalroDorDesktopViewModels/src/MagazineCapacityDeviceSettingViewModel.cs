/*
 * Reads and writes the magazine capacity through the serial port service, building on
 * DeviceStatusSettingViewModel. Request throws when no capacity reply arrives, and WriteThread
 * maps the boolean write result to SettingStatus.
 */
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using System.Linq.Expressions;

namespace TalroDor.Desktop.ViewModels
{
	public class MagazineCapacityDeviceSettingViewModel : DeviceStatusSettingViewModel
	{
		public MagazineCapacityDeviceSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
		{
		}

		public int MagazineCapacity
		{
			get => GetValue<MagazineCapacityDeviceSettingViewModel, int>(c => c.MagazineCapacity);
			set
			{
				// The comparison goes through the public getter, and an unchanged value skips both
				// the store and the write.
				if (MagazineCapacity == value) return;
				SetValue<MagazineCapacityDeviceSettingViewModel, int>(c => c.MagazineCapacity, value);
				WriteIfToggledStatusToProcessing();
			}
		}

		public override void Request()
		{
			ClientMagazineCapacityResponse getMagazineCapacityResponse = SerialPortService.SendServerRequestMagazineCapacity();
			if (getMagazineCapacityResponse == null)
				throw new Helpers.CombatDesktopException("UNABLE TO GET clientRequestMagazineCapacityResponse");

			MagazineCapacity = getMagazineCapacityResponse.MagazineSize;
		}

		protected override void WriteThread(object state)
		{
			bool success = SerialPortService.SendServerWriteMagazineCapacity(MagazineCapacity);
			SettingStatus = success ? PelbeNo.Windows.Enums.SettingStatus.Success : PelbeNo.Windows.Enums.SettingStatus.Fail;
		}
	}
}
