namespace TalroDor.Data.SQL.Helpers
{
	using TalroDor.Data.SQL.EventArguments;
	using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
	using TalroDor.Web.Data.TransferModels;

	using System;
	using System.Threading.Tasks;

	using PelbeNo.Common;

	/// <summary>
	/// Replays an offline device creation and carries the device's full configuration.
	/// </summary>
	public class ArmoryDeviceLocationAddTask : ArmoryDeviceTaskBase
	{
		private readonly ArmoryDevice _device;

		public ArmoryDeviceLocationAddTask(ArmoryDevice armoryDevice, 
			Guid facilityId) : base(ArmoryTaskType.AddLocation, facilityId)
		{
			_device = armoryDevice;
			ArmoryDeviceId = armoryDevice.Id;
		}

		/// <summary>
		/// Reloads the device by Id within the task's facility. If it is gone, Execute treats the
		/// task as done.
		/// </summary>
		public ArmoryDeviceLocationAddTask(ArmoryTask task) : base(task)
		{
			if (TaskType != ArmoryTaskType.AddLocation || ArmoryDeviceId == null)
			{
				throw new InvalidOperationException();
			}

			_device = ArmoryService.GetArmoryDevice(ArmoryDeviceId.Value, FacilityId);
		}

		public override async Task<bool> Execute()
		{
			if (_device == null)
			{
				return true;
			}
			
			// The device's local Id is not sent. The server assigns its own, and it comes back in
			// response.Equipment.
			var request = new ArmoryTaskAddLocationTransportModel(_device.ArmoryDeviceGroupId, _device.DeviceName,
				_device.ApplicationVersion, _device.BootloaderVersion, _device.GraphicsVersion, _device.AudioVersion,
				_device.CommunicationProcessorVersion, _device.DeviceType, _device.InfraredAddress, _device.ZigbeeAddress,
				_device.ZigbeeChannel, _device.RfidAddress, _device.MacAddress, _device.Rs485Address, OccurredOn, _device.Mileage, _device.AntennaPower, _device.RfidMode);

			var response = await WebApiService.ArmoryTaskAddLocation(request);

			if (!response.Success)
			{
				return false;
			}

			// The group is saved before the device, so the device's ArmoryDeviceGroupId refers to
			// a group that is already stored.
			var localGroup = ArmoryDeviceGroupFactory.From(response.EquipmentGroup);
			ArmoryService.SaveArmoryDeviceGroup(localGroup);

			// Keeps the local Id and records the server Id as BarracksId.
			var localDevice = ArmoryDeviceFactory.From(response.Equipment, _device.Id);
			ArmoryService.SaveArmoryDevice(localDevice);
			var hub = Container.GetObject<IEventHub>();
			var args = ArmorySynchronizeOccurredEventArgs.CreateForGroupAndDeviceAddOrUpdate(this, localGroup, localDevice);
			hub.Publish(args);

			return true;
		}
	}
}
