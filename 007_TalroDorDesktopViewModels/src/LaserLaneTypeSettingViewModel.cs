/*
 * Lets the user read and change which laser lane a device uses over the serial port. Request asks
 * the device for its current lane and loads it into LaserLaneType. Setting that property to a
 * different value stores it and calls WriteIfToggledStatusToProcessing from the base class.
 * WriteThread sends the chosen lane and turns the reply into a Succeeded or Failed SettingStatus.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using PelbeNo.Windows.Enums;
using System;
using System.Linq.Expressions;
using PelbeNo.IO.Ports.Services;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Desktop.ViewModels
{
	public class LaserLaneTypeSettingViewModel : BaseDeviceSettingViewModel
	{
        public LaserLaneTypeSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {

		}

        /// <summary>
        /// Choices for a lane picker, each lane value paired with its localized label, with
        /// Discover shown as lane 1. A new array is built on every read.
        /// </summary>
        public EnumDisplay<LaserLaneType>[] AvailableLaserLanes =>
               new[]
                {
                    new EnumDisplay<LaserLaneType>(LaserLaneType.Discover, DisplayResources.Lane1),
                    new EnumDisplay<LaserLaneType>(LaserLaneType.LaneTwo, DisplayResources.Lane2),
                    new EnumDisplay<LaserLaneType>(LaserLaneType.LaneThree, DisplayResources.Lane3),
                    new EnumDisplay<LaserLaneType>(LaserLaneType.LaneFour, DisplayResources.Lane4)
                };
        public LaserLaneType LaserLaneType
        {
            get => GetValue<LaserLaneTypeSettingViewModel, LaserLaneType>(c => c.LaserLaneType);
            set
            {
                // Setting the same lane again returns early, so an unchanged value starts no
                // write.
                if (GetValue<LaserLaneTypeSettingViewModel, LaserLaneType>(x => x.LaserLaneType) == value)
                    return;
                SetValue<LaserLaneTypeSettingViewModel, LaserLaneType>(c => c.LaserLaneType, value);
                WriteIfToggledStatusToProcessing();
            }
        }
		public override void Request()
		{
			var clientLaserLaneResponse = SerialPortService.SendServerLaserLaneRequest();
			// A missing reply is treated as an error rather than falling back to some lane.
			if (clientLaserLaneResponse == null)
				throw new CombatDesktopException($"UNABLE TO GET {nameof(clientLaserLaneResponse)}");

			LaserLaneType = clientLaserLaneResponse.Type;
		}
		protected override void WriteThread(object state)
		{
			// Sends whatever lane is selected when the thread runs; a false result marks the
			// setting Failed.
			var ok = SerialPortService.SendServerWrite785NanoMeterLane(LaserLaneType);
			SettingStatus = ok ? SettingStatus.Succeeded : SettingStatus.Failed;
		}
	}
}
