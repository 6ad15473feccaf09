/*
 * Holds the timing in milliseconds for one laser lane, picked by a one-based LaneNumber fixed at
 * construction. Request reads all lane timings and takes this lane's entry. WriteThread writes the
 * timing to index LaneNumber - 1 and then calls Request to reload it.
 */
using PelbeNo.IO.Ports.Services;
using PelbeNo.Windows;
using System.Linq.Expressions;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace TalroDor.Desktop.ViewModels
{
	public class LaserLaneTimingSettingViewModel : BaseDeviceSettingViewModel
	{
		public LaserLaneTimingSettingViewModel(ISerialPortService serialPortService, int laneNumber)
			: base(serialPortService)
		{
			LaneNumber = laneNumber;
		}

		public int LaneNumber { get; }

		public int LaneTimingMs
		{
			get => GetValue<LaserLaneTimingSettingViewModel, int>(c => c.LaneTimingMs);
			set
			{
				if (GetValue<LaserLaneTimingSettingViewModel, int>(x => x.LaneTimingMs) == value) return;
				SetValue<LaserLaneTimingSettingViewModel, int>(x => x.LaneTimingMs, value);
				WriteIfToggledStatusToProcessing();
			}
		}

		public override void Request()
		{
			ClientLaserLaneTimingResponse clientLaserLaneTimingResponse =
				SerialPortService.SendServerLaserLaneTimingRequest();
			if (clientLaserLaneTimingResponse == null)
			{
				throw new Helpers.CombatDesktopException("UNABLE TO GET clientLaserLaneTimingResponse");
			}
			// LaneNumber is one-based, so lane 2 reads LaneTimings[1] and needs a Count of at
			// least 2. A null or short list leaves LaneTimingMs unchanged.
			if (clientLaserLaneTimingResponse.LaneTimings != null && clientLaserLaneTimingResponse.LaneTimings.Count > LaneNumber - 1)
			{
				LaneTimingMs = clientLaserLaneTimingResponse.LaneTimings[LaneNumber - 1];
			}
		}
		protected override void WriteThread(object state)
		{
			bool success = SerialPortService.SendServerWrite785NanoMeterLaneTiming(LaneNumber - 1, LaneTimingMs);
			SettingStatus = success ? PelbeNo.Windows.Enums.SettingStatus.Success : PelbeNo.Windows.Enums.SettingStatus.Fail;
			// Reading again after the write makes LaneTimingMs show the value the device now
			// reports.
			Request();
		}
	}
}
