/*
 * Reply to a client update task. It carries success and message from its base, an optional
 * serialized device, and flags saying whether the device or its group needs replacing.
 */
using TalroDor.Web.Data.Models;
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryTaskClientUpdateResponseTransportModel : ArmoryTaskResponseTransportModel
    {
        public ArmoryTaskClientUpdateResponseTransportModel() : base() { }

        /// <summary>
        /// equipmentGroupId, facilityId and localId are used only to serialize the device. When
        /// equipment is null they are dropped and Equipment stays null.
        /// </summary>
        public ArmoryTaskClientUpdateResponseTransportModel(Equipment equipment, Guid equipmentGroupId, Guid facilityId, bool success, bool requiresEquipmentReplace, bool requiresEquipmentGroupReplace, short localId, string message = null) : base(success, message)
        {
            if (equipment != null)
                Equipment = SerializableEquipment.From(equipment, equipmentGroupId, facilityId, localId);
            RequiresEquipmentGroupReplace = requiresEquipmentGroupReplace;
            RequiresEquipmentReplace = requiresEquipmentReplace;
        }

        public ArmoryTaskClientUpdateResponseTransportModel(bool success, string message = null) : base(success, message) { }

        public SerializableEquipment Equipment { get; set; }
        /// <summary>
        /// None of the constructors here assigns this. It is set only through its setter.
        /// </summary>
        public SerializableEquipmentGroup EquipmentGroup { get; set; }
        public bool RequiresEquipmentReplace { get; set; }
        public bool RequiresEquipmentGroupReplace { get; set; }
    }
}
