/*
 * Reply to an add-location task. It can carry both the serialized device and its serialized group,
 * and flags saying whether either needs replacing. Success and message come from the base class.
 */
using TalroDor.Web.Data.Models;
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryTaskLocationResponseTransportModel : ArmoryTaskResponseTransportModel
    {
        public ArmoryTaskLocationResponseTransportModel() : base() { }

        /// <summary>
        /// Each object is serialized only when it is not null. equipmentGroupId, facilityId and
        /// localId feed only the device's serialization. A null device drops them, even though
        /// equipmentGroup may still be present.
        /// </summary>
        public ArmoryTaskLocationResponseTransportModel(Equipment equipment, EquipmentGroup equipmentGroup, Guid equipmentGroupId, Guid facilityId, bool success, bool requiresEquipmentReplace, bool requiresEquipmentGroupReplace, short localId, string message = null) : base(success, message)
        {
            if (equipment != null)
                Equipment = SerializableEquipment.From(equipment, equipmentGroupId, facilityId, localId);
            if (equipmentGroup != null)
                EquipmentGroup = SerializableEquipmentGroup.From(equipmentGroup);
            RequiresEquipmentGroupReplace = requiresEquipmentGroupReplace;
            RequiresEquipmentReplace = requiresEquipmentReplace;
        }

        /// <summary>
        /// Used for bare results such as failures. Both objects stay null and both flags stay
        /// false.
        /// </summary>
        public ArmoryTaskLocationResponseTransportModel(bool success, string message = null) : base(success, message) { }

        public SerializableEquipment Equipment { get; set; }
        public SerializableEquipmentGroup EquipmentGroup { get; set; }
        public bool RequiresEquipmentReplace { get; set; }
        public bool RequiresEquipmentGroupReplace { get; set; }
    }
}
