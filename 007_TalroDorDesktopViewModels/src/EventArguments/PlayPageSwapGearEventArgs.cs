/*
 * Describes replacing one host device with another within a facility session. It holds the new
 * device, the old device, the session, and the raising object, all fixed at construction.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class PlayPageSwapGearEventArgs : EventArgs
	{
		public PlayPageSwapGearEventArgs(object sender, HostDeviceViewModel newHostDevice, HostDeviceViewModel oldHostDevice, FacilitySessionViewModel session)
		{
			Sender = sender;
			NewHostDeviceViewModel = newHostDevice;
			OldHostDeviceViewModel = oldHostDevice;
			Session = session;
		}

		public HostDeviceViewModel NewHostDeviceViewModel { get; private set; }
		public HostDeviceViewModel OldHostDeviceViewModel { get; private set; }
		public FacilitySessionViewModel Session { get; private set; }
		public object Sender { get; private set; }
	}
}
