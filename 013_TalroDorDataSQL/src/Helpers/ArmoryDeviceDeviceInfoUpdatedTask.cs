using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace TalroDor.Data.SQL.Helpers
{
    /// <summary>
    /// A queued update task that carries property changes as an XML blob in InfoBlob, so the task
    /// can be rebuilt from a stored ArmoryTask.
    /// </summary>
    public class ArmoryDeviceDeviceInfoUpdatedTask : ArmoryDeviceTaskBase
    {
        private readonly List<ArmoryTaskPropertyUpdateTransportModel> _armoryTaskPropertyUpdateTransportModels;
        private readonly XmlSerializer _xmlSerializer = new XmlSerializer(typeof(List<ArmoryTaskPropertyUpdateTransportModel>));

        public ArmoryDeviceDeviceInfoUpdatedTask(ArmoryDevice armoryDevice, bool isDiscrepency, List<ArmoryTaskPropertyUpdateTransportModel> armoryTaskPropertyUpdateTransportModels) : base(ArmoryTaskType.Update, armoryDevice.FacilityId)
        {
            IsDiscrepency = isDiscrepency;
            _armoryTaskPropertyUpdateTransportModels = armoryTaskPropertyUpdateTransportModels;
            BarracksId = armoryDevice.BarracksId;
            ArmoryDeviceId = armoryDevice.Id;
            // The blob is built from the list passed in, so later changes to that list are not
            // reflected in the stored task.
            InfoBlob = Serialize();
        }

        public ArmoryDeviceDeviceInfoUpdatedTask(ArmoryTask task) : base(task)
        {
            // Rejects stored tasks of any other type, or ones with no device Id, before the blob
            // is parsed.
            if (TaskType != ArmoryTaskType.Update || !ArmoryDeviceId.HasValue)
            {
                throw new InvalidOperationException();
            }

            // The stored blob is parsed once here, so a malformed blob throws at construction
            // rather than at Execute.
            _armoryTaskPropertyUpdateTransportModels = Deserialize();
        }

        public override async Task<bool> Execute()
        {
            if (!ArmoryDeviceId.HasValue)
            {
                throw new NullReferenceException();
            }

            // Tries to fill in a missing BarracksId from the stored device before deciding whether
            // to send.
            CheckBarracksId();

            // Returning true marks the task complete, so a device with no barracks is dropped
            // without being sent.
            if (!BarracksId.HasValue)
            {
                // Devices that aren't assigned to a barracks should not be sent to the cloud.
                return true;
            }


            ArmoryTaskClientUpdateTransportModel content = new ArmoryTaskClientUpdateTransportModel(_armoryTaskPropertyUpdateTransportModels, IsDiscrepency, OccurredOn, BarracksId.Value);
            ArmoryTaskClientUpdateResponseTransportModel response = await WebApiService.ArmoryTaskClientUpdate(content);

            // A failed response saves nothing and returns false.
            if (response.Success)
            {
                // The group is saved before the device, so a device that references the replaced
                // group finds it already stored.
                if (response.RequiresEquipmentGroupReplace)
                {
                    var armoryDeviceGroupEntity = ArmoryDeviceGroupFactory.From(response.EquipmentGroup);
                    ArmoryService.SaveArmoryDeviceGroup(armoryDeviceGroupEntity);
                }

                if (response.RequiresEquipmentReplace)
                {
                    // The local ArmoryDeviceId is passed in so the replacement record keeps this
                    // device's local Id.
                    var armoryDeviceEntity = ArmoryDeviceFactory.From(response.Equipment, ArmoryDeviceId.Value);
                    ArmoryService.SaveArmoryDevice(armoryDeviceEntity);
                }
            }

            return response.Success;
        }

        public string Serialize()
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                _xmlSerializer.Serialize(stringWriter, _armoryTaskPropertyUpdateTransportModels);
                return stringWriter.ToString();
            }
        }

        public List<ArmoryTaskPropertyUpdateTransportModel> Deserialize()
        {
            using (StringReader reader = new StringReader(InfoBlob))
            {
                // The 'as' cast yields null if the XML holds some other type.
                return _xmlSerializer.Deserialize(reader) as List<ArmoryTaskPropertyUpdateTransportModel>;
            }
        }

        private void CheckBarracksId()
        {
            if (BarracksId.HasValue)
            {
                // nothing to do.
                return;
            }

            if (!ArmoryDeviceId.HasValue)
            {
                // we have to bail.
                return;
            }

            // If the device is gone or still has no barracks, BarracksId stays empty and Execute
            // returns true without sending.
            var armoryDevice = ArmoryService.GetArmoryDevice(ArmoryDeviceId.Value, FacilityId);
            if (armoryDevice == null)
            {
                // Armory device is not here anymore, cannot do anything - this task will never complete.
                return;
            }

            BarracksId = armoryDevice.BarracksId;
        }
    }
}
