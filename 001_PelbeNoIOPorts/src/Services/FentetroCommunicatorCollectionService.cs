/*
 * Keeps a list of communicators with their device type and address, and raises
 * CommunicatorsUpdated after every add or remove so listeners can re-read the collection.
 */
namespace PelbeNo.IO.Ports.Services
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using PelbeNo.Common.Enums;

	public class FentetroCommunicatorCollectionService : IFentetroCommunicatorCollectionService
	{
		private readonly List<FentetroCommunicatorDetails> _communicators = new List<FentetroCommunicatorDetails>();
		public event EventHandler<FentetroCommunicatorsUpdatedEventArgs> CommunicatorsUpdated;

		public void Add(DeviceType deviceType, IFentetroCommunicator communicator, string zigbeeAddress)
		{
			_communicators.Add(new FentetroCommunicatorDetails(communicator, zigbeeAddress, deviceType));
			OnCommunicatorsUpdated();
		}

		/// <summary>
		/// Removes every entry holding this communicator, after telling the serial module manager
		/// to drop its port. The event fires even when nothing matched.
		/// </summary>
		public void Remove(IFentetroCommunicator communicator)
		{
			// Tell Serial to remove the CCM
			SerialCommandCenterModuleManager.Instance.RemoveCcm(communicator.ComPort);

			// remove the actual device
			foreach (var comm in _communicators.Where(x => x.Communicator == communicator).ToArray()) _communicators.Remove(comm);
			OnCommunicatorsUpdated();
		}

		public IEnumerable<IFentetroCommunicatorDetails> GetCommunicators()
		{
			// Non-Zigbee entries come first, then Zigbee, each group ordered oldest first by
			// ConnectedDateTime. Only DeviceType.Zigbee sorts last, so ZigbeeTcp entries stay in
			// the first group.
			return _communicators.OrderBy(x => x.DeviceType == DeviceType.Zigbee ? 1 : 0).ThenBy(x => x.ConnectedDateTime);
		}

		public bool AnyConnectedDevices => GetCommunicators().Any();

		public int ConnectedDevicesCount => GetCommunicators().Count();

		protected virtual void OnCommunicatorsUpdated()
		{
			CommunicatorsUpdated?.Invoke(this, new FentetroCommunicatorsUpdatedEventArgs(this));
		}
	}
}
