/*
 * Holds the equipment index view's device types, equipment, paging and equipment groups. The
 * shorter constructors chain to the full one, filling missing parts with empty arrays and a new
 * paging model, so no collection is left null. The group-only form builds its device types by
 * passing the same groups to DeviceTypeModelCollection.
 */
using System.Collections.Generic;
using TalroDor.Web.Data.Helpers;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
	public class EquipmentIndexTransportModel
	{
		public EquipmentIndexTransportModel(IEnumerable<DeviceTypeModel> deviceTypeModels, IEnumerable<EquipmentModel> equipmentModels, EquipmentPagingModel equipmentPagingModel, IEnumerable<EquipmentGroupModel> equipmentGroupModels)
		{
			EquipmentGroupModels = equipmentGroupModels;
			DeviceTypeModels = deviceTypeModels;
			EquipmentModels = equipmentModels;
			EquipmentPagingModel = equipmentPagingModel;
		}

		public EquipmentIndexTransportModel(IEnumerable<DeviceTypeModel> deviceTypeModels, IEnumerable<EquipmentModel> equipmentModels, EquipmentPagingModel equipmentPagingModel)
			: this(deviceTypeModels, equipmentModels, equipmentPagingModel, new EquipmentGroupModel[0]) { }

		public EquipmentIndexTransportModel(IEnumerable<DeviceTypeModel> deviceTypeModels)
			: this(deviceTypeModels, new EquipmentModel[0], new EquipmentPagingModel(), new EquipmentGroupModel[0]) { }

		public EquipmentIndexTransportModel(EquipmentGroupModel[] equipmentGroupModels)
			: this(new DeviceTypeModelCollection(equipmentGroupModels), new EquipmentModel[0], new EquipmentPagingModel(), equipmentGroupModels)
		{ }
		public IEnumerable<DeviceTypeModel> DeviceTypeModels { get; private set; }
		public IEnumerable<EquipmentGroupModel> EquipmentGroupModels { get; private set; }
		public IEnumerable<EquipmentModel> EquipmentModels { get; private set; }
		public EquipmentPagingModel EquipmentPagingModel { get; private set; }
	}
}
