/*
 * Declares the calls that report armory device and group changes, in single and batch forms, along
 * with the local database sync and the SynchronizeStateChanged event that carries
 * BarracksSyncArgs.
 */
using TalroDor.Common.EventArguments;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalroDor.Data.Services
{
	public interface IArmoryTaskService
	{
		/// <summary>
		/// Leaving overrideOccurredOnDateTime out passes null.
		/// </summary>
		void DeviceSynced(Guid armoryDeviceId, Guid facilityId, DateTime? overrideOccurredOnDateTime = null);
		void DeviceDeleted(Guid barracksId);
		bool DeviceInfoUpdated(ArmoryDevice armoryDevice, bool isDiscrepency);
		IEnumerable<ArmoryDevice> DevicesInfoUpdated(List<ArmoryDevice> armoryDevices, Guid facilityId, bool isDiscrepency);
		void GroupCreated(ArmoryDeviceGroup group);
		void GroupDeleted(Guid barracksId);
		bool GroupUpdated(ArmoryDeviceGroup group);
		IEnumerable<ArmoryDeviceGroup> GroupsUpdated(List<ArmoryDeviceGroup> groups, Guid facilityId);
		Task SynchronizeLocalDatabase();
		event EventHandler<BarracksSyncArgs> SynchronizeStateChanged;
	}
}
