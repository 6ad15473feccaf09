/*
 * Resolves which host device and which slave device fired a hit, using the hit's ShotById through
 * the match page view model. If no host is found, the slave lookup is skipped and IsValid is
 * false. Most other properties pass through values of the hit message.
 */
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace TalroDor.Desktop.ViewModels
{
	public class ShooterContext
	{
		public ShooterContext(ClientEventHit clientEventHit, MatchPageViewModel matchPageViewModel)
		{
			MatchPageViewModel = matchPageViewModel;
			ClientEventHit = clientEventHit;
			ShooterHostDevice = matchPageViewModel.FindHostDevice(clientEventHit.ShotById);
			if (ShooterHostDevice == null) return;

			ShooterDevice = matchPageViewModel.FindSlaveDevice(ShooterHostDevice, clientEventHit.ShotById);
		}

		#region Properties

		public ClientEventHit ClientEventHit { get; }

		/// <summary>
		/// Falls back to Mobile when no slave device was resolved.
		/// </summary>
		public DeviceType DeviceType => ShooterDevice?.DeviceType ?? DeviceType.Mobile;

		public short EventIndex => ClientEventHit.EventIndex;

		public DeviceHitLocation HitLocation => ClientEventHit.HitLocation;

		public bool IsValid => ShooterDevice != null && ShooterHostDevice != null;

		public MatchPageViewModel MatchPageViewModel { get; }

		public short SecondsFromStart => ClientEventHit.SecondsFromStart;

		public MatchSlaveDeviceViewModel ShooterDevice { get; }

		public MatchHostDeviceViewModel ShooterHostDevice { get; }

		public uint ShotById => ClientEventHit.ShotById;

		/// <summary>
		/// Reads through ShooterHostDevice, so it needs a context whose host was found.
		/// </summary>
		public MatchTeamViewModel Parent => ShooterHostDevice.Parent;

		#endregion
	}
}
