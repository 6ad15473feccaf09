/*
 * Keeps a process-wide list of RFID communicators, one per reader found by network discovery, and
 * passes their tag readings on as entry, exit and general events. FindRfidHallways rebuilds the
 * list and subscribes to each new communicator's TagRead. The start and stop methods then act on
 * every communicator or on those in one mode. Discovery only creates communicators; the caller
 * must open their ports, since StartListening returns false while a communicator is disconnected.
 */
namespace PelbeNo.IO.Ports.RFID
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using Common.Extensions;
	using Common.Interfaces;
	using EventArguments;
	using IP;

	public class RfidMonitor
	{
		//This number is between 10-30
		private const int DefaultAntennaPowerSetting = 25;

		/// <summary>
		/// The single instance is built once, with an empty list and its discovery service, before
		/// Instance is first read.
		/// </summary>
		static RfidMonitor()
		{
			Instance = new RfidMonitor()
			           {
			           	RfidCommunicators = new List<RfidCommunicator>(),
			           	ImpinjService = new ImpinjService()
			           };
		}

		public static RfidMonitor Instance { get; private set; }

		public List<RfidCommunicator> RfidCommunicators { get; private set; }

		public bool AnyEntryReadersConnected => RfidCommunicators.Any(x => x.RfidMode == RfidMode.Entry && x.IsConnected);

		public bool AnyExitReadersConnected => RfidCommunicators.Any(x => x.RfidMode == RfidMode.Exit && x.IsConnected);

		public bool AnyReadersConnected => RfidCommunicators.Any(x => x.IsConnected);

		public event EventHandler<TagReadEventArgs> EntryTagRead;
		public event EventHandler<TagReadEventArgs> ExitTagRead;
		public event EventHandler<TagReadEventArgs> TagRead;

		private ImpinjService ImpinjService { get; set; }

		public async Task<List<RfidCommunicator>> FindRfidHallways(bool forceReload = false)
		{
			// Existing communicators are kept unless forceReload is set. A reload closes and drops
			// all of them before discovering again.
			if (RfidCommunicators.Any() && !forceReload)
			{
				return new List<RfidCommunicator>();
			}

			ClearCommunicators();

			var devices = (await ImpinjService.FindDevices()).ToArray();

			if (!devices.Any())
			{
				return RfidCommunicators;
			}

			foreach (var device in devices)
			{
				// Each discovered reader gets antenna power 25 and is left disconnected here.
				var rfidCommunicator = new RfidCommunicator(device.IpAddress, device.MacAddress, device.ApplicationVersion, DefaultAntennaPowerSetting);

				AddCommunicator(rfidCommunicator);
			}

			return RfidCommunicators;
		}


		private void AddCommunicator(RfidCommunicator rfidCommunicator)
		{
			rfidCommunicator.TagRead += RfidCommunicatorOnTagRead;
			RfidCommunicators.Add(rfidCommunicator);
		}

		private void ClearCommunicators()
		{
			// Unsubscribing before closing stops a discarded communicator from raising monitor
			// events.
			RfidCommunicators.ForEach(x =>
			                          {
			                          	x.TagRead -= RfidCommunicatorOnTagRead;
			                          	x.ClosePort();
			                          });
			RfidCommunicators.Clear();
		}

		public IEnumerable<RfidCommunicator> GetEntryRfidCommunicators()
		{
			return RfidCommunicators.Where(x => x.RfidMode == RfidMode.Entry);
		}

		public IEnumerable<RfidCommunicator> GetExitRfidCommunicators()
		{
			return RfidCommunicators.Where(x => x.RfidMode == RfidMode.Exit);
		}

		public void StartEntryListening()
		{
			// Each communicator's StartListening result is discarded, so a failure shows only
			// through that communicator's IsListening and Error.
			RfidCommunicators
				.Where(x => x.RfidMode == RfidMode.Entry)
				.ForEach(x => x.StartListening());
		}

		public void StopEntryListening()
		{
			RfidCommunicators
				.Where(x => x.RfidMode == RfidMode.Entry)
				.ForEach(x => x.StopListening());
		}

		public void StartExitListening()
		{
			RfidCommunicators
				.Where(x => x.RfidMode == RfidMode.Exit)
				.ForEach(x => x.StartListening());
		}

		public void StopExitListening()
		{
			RfidCommunicators
				.Where(x => x.RfidMode == RfidMode.Exit)
				.ForEach(x => x.StopListening());
		}

		public void StartListening()
		{
			RfidCommunicators.ForEach(x => x.StartListening());
		}

		public void StopListening()
		{
			RfidCommunicators.ForEach(x => x.StopListening());
		}

		/// <summary>
		/// A reading first raises the event for the sender's mode, if that mode is Entry or Exit,
		/// and then always raises TagRead. The forwarded events carry the monitor as sender, so the
		/// reader that saw the tag is not passed on.
		/// </summary>
		private void RfidCommunicatorOnTagRead(object sender, TagReadEventArgs tagReadEventArgs)
		{
			var comm = (RfidCommunicator)sender;
			switch (comm.RfidMode)
			{
				case RfidMode.Entry:
					OnEntryTagRead(tagReadEventArgs);
					break;
				case RfidMode.Exit:
					OnExitTagRead(tagReadEventArgs);
					break;
			}

			OnTagRead(tagReadEventArgs);
		}

		protected virtual void OnEntryTagRead(TagReadEventArgs e)
		{
			var handler = EntryTagRead;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnExitTagRead(TagReadEventArgs e)
		{
			var handler = ExitTagRead;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnTagRead(TagReadEventArgs e)
		{
			var handler = TagRead;
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}
}
