using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
	/// <summary>
	/// View model for the weapon recovery time setting; unlike pulse length, the value is not
	/// range-checked here.
	/// </summary>
	public class RecoveryMillisecondsSettingViewModel : BaseDeviceSettingViewModel
	{
		/// <summary>
		///     Constructor.
		/// </summary>
		/// <param name="serialPortService"></param>
		public RecoveryMillisecondsSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
		{
		}

		/// <summary>
		///     Gets or sets the recovery milliseconds value written to the weapons.
		/// </summary>
		public int RecoveryMilliseconds
		{
			get { return GetValue<RecoveryMillisecondsSettingViewModel, int>(c => c.RecoveryMilliseconds); }
			set
			{
				// An unchanged value returns early, so no extra write is queued.
				if (GetValue<RecoveryMillisecondsSettingViewModel, int>(x => x.RecoveryMilliseconds) == value) return;
				SetValue<RecoveryMillisecondsSettingViewModel, int>(c => c.RecoveryMilliseconds, value);

				// The new value is stored first, because WriteThread reads RecoveryMilliseconds
				// back when it sends.
				WriteIfToggledStatusToProcessing();
			}
		}

		/// <summary>
		///     Communicate with the serial port to get the current RecoveryMilliseconds from the weapon and update the
		///     RecoveryMilliseconds property.
		/// </summary>
		/// <remarks>
		///     A CombatDesktopException is thrown if it fails to communicate with serial port.
		/// </remarks>
		public override void Request()
		{
			var message = SerialPortService.SendServerRequestRecoveryMilliseconds();

			// A null reply means the weapon gave no answer; the exception leaves the current value
			// unchanged.
			if (message == null) throw new CombatDesktopException("UNABLE TO GET RecoveryMilliseconds");
			// Going through the setter sends the read value down the same write path as user
			// input.
			RecoveryMilliseconds = message.RecoveryMilliseconds;
		}

		/// <summary>
		///     Write RecoveryMilliseconds to the serial port.  SettingStatus property is updated based on the result.
		/// </summary>
		/// <param name="state">Object provided by the thread</param>
		protected override void WriteThread(object state)
		{
			var successful = SerialPortService.SendServerWriteRecoveryMilliseconds(RecoveryMilliseconds);

			SettingStatus = successful ? SettingStatus.Successful : SettingStatus.Failed;
		}
	}
}
