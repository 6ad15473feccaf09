/*
 * Reply to a group task, with success and message plus the serialized group and a replace flag.
 */
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryTaskGroupResponseTransportModel : ArmoryTaskResponseTransportModel
    {
        public ArmoryTaskGroupResponseTransportModel() : base() { }

        public ArmoryTaskGroupResponseTransportModel(EquipmentGroup equipmentGroup, bool success, bool requiresReplace, string message = null) : base(success, message)
        {
            // A null group leaves EquipmentGroup null, while success, message and RequiresReplace
            // are still set.
            if (equipmentGroup != null)
                EquipmentGroup = SerializableEquipmentGroup.From(equipmentGroup);
            RequiresReplace = requiresReplace;
        }

        public ArmoryTaskGroupResponseTransportModel(bool success, string message = null) : base(success, message) { }

        public SerializableEquipmentGroup EquipmentGroup { get; set; }
        public bool RequiresReplace { get; set; }
    }
}
