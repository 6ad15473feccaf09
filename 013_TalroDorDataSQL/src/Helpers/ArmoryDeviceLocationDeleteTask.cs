namespace TalroDor.Data.SQL.Helpers
{
	using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
	using TalroDor.Web.Data.TransferModels;

	using System;
	using System.Threading.Tasks;

	/// <summary>
	/// Replays an offline device removal, identified by the server-side BarracksId.
	/// </summary>
	public class ArmoryDeviceLocationDeleteTask : ArmoryDeviceTaskBase
	{
		public ArmoryDeviceLocationDeleteTask(Guid barracksId, Guid facilityId) : base(ArmoryTaskType.DeleteLocation, facilityId)
		{
			BarracksId = barracksId;
		}

		public ArmoryDeviceLocationDeleteTask(ArmoryTask task) : base(task)
		{
			if (TaskType != ArmoryTaskType.DeleteLocation || BarracksId == null)
			{
				throw new InvalidOperationException();
			}
		}

		public override async Task<bool> Execute()
		{
			if (BarracksId == null)
				throw new InvalidOperationException();
			
			var request = new ArmoryTaskDeleteLocationTransportModel(BarracksId.Value, OccurredOn);
			var response = await WebApiService.ArmoryTaskDeleteLocation(request);
			// Only the group is refreshed here. The server may change the group when a device
			// leaves it.
			if (response.Success && response.RequiresEquipmentGroupReplace)
			{
				var deviceGroup = ArmoryDeviceGroupFactory.From(response.EquipmentGroup);
				ArmoryService.SaveArmoryDeviceGroup(deviceGroup);
			}

			return response.Success;
		}
	}
}
