/*
 * Wraps a list of group property updates as a task that can be queued. The first constructor takes
 * a device group, records its id and serializes the update list to XML into InfoBlob. The second
 * rebuilds the task from a stored one and parses InfoBlob back into the list. Execute sends the
 * list, OccurredOn and the group id to the web API. If the response succeeds and asks for a
 * replace, it saves the returned group locally. It returns the response's Success flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;
using PelbeNo.Common;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class ArmoryDeviceGroupUpdateTask : ArmoryDeviceTaskBase
    {
        private readonly List<ArmoryTaskGroupPropertyUpdateTransportModel> _armoryTaskPropertyUpdateTransportModels;
        /// <summary>
        /// Serialize and Deserialize share this serializer, which is bound to the list type, so
        /// stored XML must have been written as that same list type.
        /// </summary>
        private readonly XmlSerializer _xmlSerializer = new XmlSerializer(typeof(List<ArmoryTaskGroupPropertyUpdateTransportModel>));

        public ArmoryDeviceGroupUpdateTask(IArmoryDeviceGroup armoryDeviceGroup, List<ArmoryTaskGroupPropertyUpdateTransportModel> armoryTaskPropertyUpdateTransportModels)
            : base(ArmoryTaskType.UpdateBarracks, armoryDeviceGroup.FacilityId)
        {
            _armoryTaskPropertyUpdateTransportModels = armoryTaskPropertyUpdateTransportModels;
            BarracksId = armoryDeviceGroup.Id;
            // This must come after the field assignment above, because Serialize reads the field.
            InfoBlob = Serialize();
        }

        public string Serialize()
        {
            using (var stringWriter = new StringWriter())
            {
                _xmlSerializer.Serialize(stringWriter, _armoryTaskPropertyUpdateTransportModels);
                return stringWriter.ToString();
            }
        }

        public ArmoryDeviceGroupUpdateTask(IArmoryTask task)
            : base(task)
        {
            // Rejects a stored task of another type or one with no group id, so it is never read
            // as a group update.
            if (TaskType != ArmoryTaskType.UpdateBarracks || BarracksId == null)
            {
                throw new InvalidOperationException();
            }

            // This depends on the base constructor having restored InfoBlob from the stored task.
            _armoryTaskPropertyUpdateTransportModels = Deserialize();
        }

        public List<ArmoryTaskGroupPropertyUpdateTransportModel> Deserialize()
        {
            using (var stringReader = new StringReader(InfoBlob))
            {
                // The `as` cast gives null rather than throwing when the XML holds some other
                // object type.
                var armoryTaskPropertyUpdateTransportModels = _xmlSerializer.Deserialize(stringReader) as List<ArmoryTaskGroupPropertyUpdateTransportModel>;
                return armoryTaskPropertyUpdateTransportModels;
            }
        }

        public override async Task<bool> Execute()
        {
            if (BarracksId == null)
            {
                throw new NullReferenceException();
            }

            var armoryTaskUpdateTransportGroupModel = new ArmoryTaskGroupUpdateTransportModel(_armoryTaskPropertyUpdateTransportModels, OccurredOn, BarracksId.Value);
            var response = await WebApiService.ArmoryTaskUpdateGroup(armoryTaskUpdateTransportGroupModel);

            // A failed call returns false. A success without RequiresReplace returns true and
            // changes nothing locally.
            if (!response.Success || !response.RequiresReplace)
            {
                return response.Success;
            }

            var armoryDeviceGroup = ArmoryDeviceGroupFactory.From(response.EquipmentGroup);
            ArmoryService.SaveArmoryDeviceGroup(armoryDeviceGroup);

            return response.Success;
        }
    }
}
