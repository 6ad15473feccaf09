namespace TalroDor.Data.SQL.Helpers
{
	using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
	using TalroDor.Web.Data.TransferModels;

	using System;
	using System.Threading.Tasks;

	/// <summary>
	/// Replays an offline group deletion by its BarracksId.
	/// </summary>
	public class ArmoryDeviceGroupDeleteTask : ArmoryDeviceTaskBase
	{
		public ArmoryDeviceGroupDeleteTask(Guid barracksId, Guid facilityid) : base(ArmoryTaskType.DeleteGroup, facilityid)
		{
			BarracksId = barracksId;
		}

		public ArmoryDeviceGroupDeleteTask(ArmoryTask task) : base(task)
		{
			if (TaskType != ArmoryTaskType.DeleteGroup || BarracksId == null)
			{
				throw new InvalidOperationException();
			}
		}

		public override async Task<bool> Execute()
		{
			if (BarracksId == null)
				throw new NullReferenceException();
			
			var request = new ArmoryTaskDeleteGroupTransportModel
			{
				BarracksId = BarracksId.Value,
				OccuredDateTime = OccurredOn
			};
			
			var response = await WebApiService.ArmoryTaskDeleteGroup(request);
			// If the server answers that the group must be replaced, the returned group is saved
			// locally instead of staying deleted.
			if (response.Success && response.RequiresReplace)
			{
				var deviceGroup = ArmoryDeviceGroupFactory.From(response.EquipmentGroup);
				ArmoryService.SaveArmoryDeviceGroup(deviceGroup);
			}

			return response.Success;
		}
	}
}
