using System;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
	/// <summary>
	/// View model for the weapon pulse length setting, kept between 1 and MaxPulseLength before it
	/// is stored or written.
	/// </summary>
	public class PulseLengthDeviceSettingViewModel : BaseDeviceSettingViewModel
	{
		private const int MaxPulseLength = 116;

		/// <summary>
		///     Constructor.
		/// </summary>
		/// <param name="serialPortService"></param>
		public PulseLengthDeviceSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
		{
		}

		/// <summary>
		///     Gets or sets the PulseLength value written to the weapons.
		/// </summary>
		public int PulseLength
		{
			get { return GetValue<PulseLengthDeviceSettingViewModel, int>(c => c.PulseLength); }
			set
			{
				// The equality check runs on the raw value, so an out-of-range value that clamps
				// to the stored one still passes it and triggers a write.
				if (GetValue<PulseLengthDeviceSettingViewModel, int>(x => x.PulseLength) == value) return;
				// Clamp to 1..116: for example 200 is stored as 116, and 0 or a negative value as
				// 1.
				if (value > MaxPulseLength) value = MaxPulseLength;
				if (value < 1) value = 1;
				SetValue<PulseLengthDeviceSettingViewModel, int>(c => c.PulseLength, value);

				// Storing the value always comes before the write, because WriteThread reads
				// PulseLength back when it sends.
				WriteIfToggledStatusToProcessing();
			}
		}

		/// <summary>
		///     Communicate with the serial port to get the current PulseLength from the weapon and update the PulseLength
		///     property.
		/// </summary>
		/// <remarks>
		///     A CombatDesktopException is thrown if it fails to communicate with serial port.
		/// </remarks>
		public override void Request()
		{
			var message = SerialPortService.SendServerRequestPulseLength();

			// A null reply means the weapon gave no answer; the exception leaves PulseLength
			// unchanged.
			if (message == null) throw new CombatDesktopException("UNABLE TO GET ClientRequestPulseLengthResponse");
			// Going through the setter applies the same clamp and write path as user input.
			PulseLength = message.PulseLength;
		}

		/// <summary>
		///     Write the PulseLength to the weapons.  SettingStatus property is updated based on the result.
		/// </summary>
		/// <param name="state">Object provided by the thread</param>
		protected override void WriteThread(object state)
		{
			var successful = SerialPortService.SendServerWritePulseLength(PulseLength);

			SettingStatus = successful ? SettingStatus.Successful : SettingStatus.Failed;
		}
	}
}
