/*
 * Runs the slave check page. It builds check groups from the armory page and polls each host
 * device for its registered slaves on a pool thread. It links each reply's slaves to known rows.
 * Polling and replies meet through shared row state: a reply marks its host SlavesRetrieved, which
 * drops it from the polling loop. IsRunning lets unloading stop the loop, and replies arriving
 * while the page is not loaded are ignored.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Windows.ViewModels
{
	public class SlaveCheckPageViewModel : CombatPageViewModel<SlaveCheckPageViewModel>
	{
		#region Constructors

		public SlaveCheckPageViewModel(AdvancedArmoryPageViewModel armoryPage)
			: base(DisplayResources.SlaveCheck, DisplayResources.Setup, "BasicFeature")
		{
			Groups = new ObservableCollection<SlaveCheckGroupViewModel>(armoryPage.Groups.Select(x => new SlaveCheckGroupViewModel(x, x.Devices)));

			EventHub.Subscribe<ClientDeviceRegistration>(OnClientDeviceRegistration);
			// Close navigates back to the armory page this page was built from.
			CloseCommand = new RelayCommand(_ => Close(armoryPage));
		}

		#endregion

		#region Properties

		public bool IsRunning
		{
			get { return GetValue(c => c.IsRunning); }
			set { SetValue(c => c.IsRunning, value); }
		}

		public ObservableCollection<SlaveCheckGroupViewModel> Groups
		{
			get { return GetValue(c => c.Groups); }
			set { SetValue(c => c.Groups, value); }
		}

		public IEnumerable<SlaveCheckDeviceViewModel> AllDevices
		{
			get { return Groups.SelectMany(x => x.Devices); }
		}

		public IEnumerable<SlaveCheckDeviceViewModel> AllHostDevices
		{
			get { return Groups.SelectMany(x => x.HostDevices); }
		}

		public ICommand CloseCommand
		{
			get { return GetValue(c => c.CloseCommand); }
			set { SetValue(c => c.CloseCommand, value); }
		}

		#endregion

		#region Methods

		public override void PageLoaded()
		{
			base.PageLoaded();

			RunSyncCheck();
		}

		public override void PageUnloaded()
		{
			base.PageUnloaded();

			StopSyncCheck();

			EventHub.Publish(new PageNavigationEventArgs(this, this, PageNavigationFunction.Home));
		}

		private void Close(PelbeNo.Windows.ViewModels.IPageViewModel page)
		{
			EventHub.Publish(new PageNavigationEventArgs(this, page, PageNavigationFunction.Back));
		}

		private void RunSyncCheck()
		{
			IsRunning = true;
			foreach (var device in AllDevices)
			{
				// Clears earlier results first; otherwise hosts answered in a previous run would
				// count as done and not be polled again.
				device.ClearSlaves();
			}
			ThreadPool.QueueUserWorkItem(p =>
			{
				// One request per host, built once and resent each round until that host answers.
				var messages = AllHostDevices.ToDictionary(hostDevice => hostDevice, hostDevice => new ServerRequestDeviceRegistration(hostDevice.ZigbeeAddress));


				// Ends when each host has answered or is itself slaved; with no hosts it ends at
				// once and clears IsRunning.
				while (AllHostDevices.Any(x => !x.SlavesRetrieved && !x.IsSlaved))
				{
					foreach (var hostDevice in AllHostDevices.Where(x => !x.SlavesRetrieved && !x.IsSlaved))
					{
						// Checked before each send, so StopSyncCheck takes effect within one send,
						// and returning leaves IsRunning false.
						if (!IsRunning)
						{
							return;
						}
						var message = messages[hostDevice];

						message.Send();

						Thread.Sleep(25);
					}
					// The loop waits 25 ms between hosts and 500 ms between rounds, so three
					// unanswered hosts take about 575 ms per round.
					Thread.Sleep(500);
				}

				IsRunning = false;
			});
		}

		private void StopSyncCheck()
		{
			IsRunning = false;
		}

		private void OnClientDeviceRegistration(ClientDeviceRegistration message)
		{
			if (!IsPageLoaded)
			{
				return;
			}

			var host = AllHostDevices.FirstOrDefault(x => x.ZigbeeAddress == message.SourceAddress);
			if (host == null)
			{
				return;
			}

			// ClearSlaves sets SlavesRetrieved to false, so it must run before the flag is set
			// true here.
			host.ClearSlaves();
			host.SlavesRetrieved = true;

			// Only the first slave of this type is kept, and an id matching no row gets a new
			// unknown row.
			var headbandDeviceData = message.SlaveDevices.FirstOrDefault(s => s.DeviceType == DeviceType.VestServer);
			if (headbandDeviceData != null)
			{
				var headbandDeviceId = headbandDeviceData.DeviceId.ToString("X8");
				var headband = AllDevices.FirstOrDefault(x => x.InfraredAddress == headbandDeviceId) ?? CreateUnknownSlaveDevice(headbandDeviceData);
				headband.SlavedToDevice = host;
				host.HeadbandSlave = headband;
			}

			var xStressDeviceData = message.SlaveDevices.FirstOrDefault(s => s.DeviceType == DeviceType.StressXServer);
			if (xStressDeviceData != null)
			{
				var xStressDeviceId = xStressDeviceData.DeviceId.ToString("X8");
				var xStress = AllDevices.FirstOrDefault(x => x.InfraredAddress == xStressDeviceId) ?? CreateUnknownSlaveDevice(xStressDeviceData);
				xStress.SlavedToDevice = host;
				host.StressXSlave = xStress;
			}

			// Gun slaves are gathered first and then replace the host's list in one call.
			var gunSlaves = new List<SlaveCheckDeviceViewModel>();
			foreach (var gunSlaveData in message.SlaveDevices.Where(g => WeaponDeviceTypes.Contains(g.DeviceType)))
			{
				var gunSlaveId = gunSlaveData.DeviceId.ToString("X8");
				var gunSlave = AllDevices.FirstOrDefault(x => x.InfraredAddress == gunSlaveId) ?? CreateUnknownSlaveDevice(gunSlaveData);
				gunSlave.SlavedToDevice = host;
				gunSlaves.Add(gunSlave);
			}
			host.GunSlaves.ClearAndAddRangeOnUi(gunSlaves);
		}

		private SlaveCheckDeviceViewModel CreateUnknownSlaveDevice(ISlaveDeviceData deviceData)
		{
			// The new row belongs to a throwaway group that is not added to Groups, so later
			// lookups miss it and a repeat reply creates another.
			var unknownSlaveDevice = new SlaveCheckGroupViewModel(deviceData);
			return unknownSlaveDevice.Devices.First();
		}

		private static readonly List<DeviceType> WeaponDeviceTypes = new List<DeviceType>
		{
			DeviceType.VestClient,
			DeviceType.NukeClient,
			DeviceType.StressXClient,
			DeviceType.MarksmanRiffleClient,
			DeviceType.AssaultRifleClient,
			DeviceType.AdvantageClient,
			DeviceType.ShotgunClient,
		};

		#endregion
	}
}
