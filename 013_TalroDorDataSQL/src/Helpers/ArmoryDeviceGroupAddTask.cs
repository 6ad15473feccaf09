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
	/// Replays an offline group creation. The group's own Id is sent as BarracksId.
	/// </summary>
	public class ArmoryDeviceGroupAddTask : ArmoryDeviceTaskBase
	{
		private readonly ArmoryDeviceGroup _armoryDeviceGroup;

		public ArmoryDeviceGroupAddTask(ArmoryDeviceGroup armoryDeviceGroup, Guid facilityId) : base(ArmoryTaskType.AddGroup, facilityId)
		{
			_armoryDeviceGroup = armoryDeviceGroup;
			BarracksId = armoryDeviceGroup.Id;
		}

		/// <summary>
		/// Rebuilds the task from a stored row and reloads the group from local storage, so Execute
		/// sends the group's current values, not those at queue time.
		/// </summary>
		public ArmoryDeviceGroupAddTask(ArmoryTask task) : base(task)
		{
			if (TaskType != ArmoryTaskType.AddGroup || BarracksId == null)
			{
				throw new InvalidOperationException();
			}

			_armoryDeviceGroup = ArmoryService.GetArmoryDeviceGroup(BarracksId.Value);
		}

		public override async Task<bool> Execute()
		{
			if (BarracksId == null)
				throw new NullReferenceException();
			
			// If the group was removed locally since queuing, the task counts as done and nothing
			// is sent.
			if (_armoryDeviceGroup == null)
			{
				return true;
			}

			var request = new ArmoryTaskAddGroupTransportModel(BarracksId.Value, OccurredOn, _armoryDeviceGroup.TeamColor, _armoryDeviceGroup.Name, _armoryDeviceGroup.Type);
			var response = await WebApiService.ArmoryTaskAddGroup(request);
			if (response.Success)
			{
				// The server's copy replaces the local group, and only then is the rest of the
				// application notified.
				var localGroup = ArmoryDeviceGroupFactory.From(response.EquipmentGroup);
				ArmoryService.SaveArmoryDeviceGroup(localGroup);
				var hub = Container.GetObject<IEventHub>();
				var args = ArmorySynchronizeOccurredEventArgs.CreateForGroupAddOrUpdate(this, localGroup);
				hub.Publish(args);
			}

			return response.Success;
		}
	}
}
