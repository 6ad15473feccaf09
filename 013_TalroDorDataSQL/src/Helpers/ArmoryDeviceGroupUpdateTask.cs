namespace TalroDor.Data.SQL.Helpers
{
	using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
	using TalroDor.Web.Data.TransferModels;

	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading.Tasks;
	using System.Xml.Serialization;

	/// <summary>
	/// Replays offline property changes to a group. The change list is kept as XML in InfoBlob so
	/// it survives being stored as an ArmoryTask.
	/// </summary>
	public class ArmoryDeviceGroupUpdateTask : ArmoryDeviceTaskBase
	{
		private readonly List<ArmoryTaskGroupPropertyUpdateTransportModel> _armoryTaskPropertyUpdateTransportModels;
		private readonly XmlSerializer _xmlSerializer = new XmlSerializer(typeof(List<ArmoryTaskGroupPropertyUpdateTransportModel>));

		public ArmoryDeviceGroupUpdateTask(ArmoryDeviceGroup armoryDeviceGroup, 
			List<ArmoryTaskGroupPropertyUpdateTransportModel> armoryTaskPropertyUpdateTransportModels) : 
			base(ArmoryTaskType.UpdateGroup, armoryDeviceGroup.FacilityId)
		{
			_armoryTaskPropertyUpdateTransportModels = armoryTaskPropertyUpdateTransportModels;
			BarracksId = armoryDeviceGroup.Id;
			// InfoBlob must be set after the list is assigned, because Serialize reads that field.
			InfoBlob = Serialize();
		}

		/// <summary>
		/// Writes the change list as XML. The same serializer instance reads it back in
		/// Deserialize, so both sides use one format.
		/// </summary>
		public string Serialize()
		{
			using (var writer = new StringWriter())
			{
				_xmlSerializer.Serialize(writer, _armoryTaskPropertyUpdateTransportModels);
				return writer.ToString();
			}
		}

		public ArmoryDeviceGroupUpdateTask(ArmoryTask task) : base(task)
		{
			if (TaskType != ArmoryTaskType.UpdateGroup || BarracksId == null)
			{
				throw new InvalidOperationException();
			}
			// InfoBlob comes from the stored task. A null InfoBlob makes the StringReader throw.
			// The `as` cast yields null if the XML holds another type.
			_armoryTaskPropertyUpdateTransportModels = Deserialize();
		}

		public List<ArmoryTaskGroupPropertyUpdateTransportModel> Deserialize()
		{
			using (var reader = new StringReader(InfoBlob))
			{
				return _xmlSerializer.Deserialize(reader) as List<ArmoryTaskGroupPropertyUpdateTransportModel>;
			}
		}

		public override async Task<bool> Execute()
		{
			if (BarracksId == null)
				throw new NullReferenceException();
			
			var request = new ArmoryTaskGroupUpdateTransportModel(_armoryTaskPropertyUpdateTransportModels, OccurredOn, BarracksId.Value);
			var response = await WebApiService.ArmoryTaskUpdateGroup(request);
			// When the server reports a conflict that needs replacing, its version of the group
			// overwrites the local one.
			if (response.Success && response.RequiresReplace)
			{
				var localGroup = ArmoryDeviceGroupFactory.From(response.EquipmentGroup);
				ArmoryService.SaveArmoryDeviceGroup(localGroup);
			}

			return response.Success;
		}
	}
}
