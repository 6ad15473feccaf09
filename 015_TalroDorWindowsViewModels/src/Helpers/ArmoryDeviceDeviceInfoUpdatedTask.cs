/*
 * Queued task that reports a device's property updates to the web API. When built live, it
 * serializes the list of updates to XML in InfoBlob so the task can be stored. When rebuilt from a
 * stored IArmoryTask, it deserializes InfoBlob back into the list. Execute fills in a missing
 * barracks id from the local device record, then sends the updates with the discrepancy flag and
 * time. When the server succeeds, any replacement group or device in the response is saved
 * locally.
 */
namespace TalroDor.Windows.ViewModels.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using System.Xml.Serialization;

    using TalroDor.Web.Data.Enums;
    using TalroDor.Web.Data.TransferModels;
    using TalroDor.Windows.ViewModels.Interfaces;

    public class ArmoryDeviceDeviceInfoUpdatedTask : ArmoryDeviceTaskBase
    {
        #region Fields

        /// <summary>
        /// The same serializer instance writes and reads InfoBlob, so the stored XML always matches
        /// the list type expected when the task is rebuilt.
        /// </summary>
        private readonly XmlSerializer _xmlSerializer =
            new XmlSerializer(typeof(List<ArmoryTaskPropertyUpdateTransportModel>));

        private readonly List<ArmoryTaskPropertyUpdateTransportModel> _armoryTaskPropertyUpdateTransportModels;

        #endregion Fields

        #region Constructors

        public ArmoryDeviceDeviceInfoUpdatedTask(
            IArmoryDevice armoryDevice,
            bool isDiscrepency,
            List<ArmoryTaskPropertyUpdateTransportModel> armoryTaskPropertyUpdateTransportModels)
            : base(ArmoryTaskType.ArmoryDeviceLastSeenUpdateWithLocationDeviceInfoAndAlarms, armoryDevice.FacilityId)
        {
            IsDiscrepency = isDiscrepency;
            _armoryTaskPropertyUpdateTransportModels = armoryTaskPropertyUpdateTransportModels;
            BarracksId = armoryDevice.BarracksId;
            ArmoryDeviceId = armoryDevice.Id;
            // This must run after the update list is assigned, because Serialize reads that field.
            InfoBlob = Serialize();
        }

        /// <summary>
        /// Used when a stored task is rebuilt, normally through ArmoryDeviceTaskBase.Create.
        /// </summary>
        public ArmoryDeviceDeviceInfoUpdatedTask(IArmoryTask task)
            : base(task)
        {
            // If this constructor is called with any other criteria, it is an indication there is a programming error. throw an exception so this is obvious during testing.
            if (TaskType != ArmoryTaskType.ArmoryDeviceLastSeenUpdateWithLocationDeviceInfoAndAlarms
                || ArmoryDeviceId == null)
            {
                throw new InvalidOperationException();
            }

            // The base constructor has already copied InfoBlob from the stored task, so the list
            // can be rebuilt here.
            _armoryTaskPropertyUpdateTransportModels = Deserialize();
        }

        #endregion Constructors

        #region Methods

        public string Serialize()
        {
            using (var textWriter = new StringWriter())
            {
                _xmlSerializer.Serialize(textWriter, _armoryTaskPropertyUpdateTransportModels);
                return textWriter.ToString();
            }
        }

        public List<ArmoryTaskPropertyUpdateTransportModel> Deserialize()
        {
            using (var reader = new StringReader(InfoBlob))
            {
                return _xmlSerializer.Deserialize(reader) as List<ArmoryTaskPropertyUpdateTransportModel>;
            }
        }

        public async override Task<bool> Execute()
        {
            if (ArmoryDeviceId == null)
            {
                throw new NullReferenceException();
            }

            this.CheckBarracksId();
            // If no barracks id can be found, the task returns true without calling the API, so it
            // counts as handled.
            if (BarracksId == null)
            {
                return true;
            }

            var armoryTaskClientUpdateTransportModel =
                new ArmoryTaskClientUpdateTransportModel(
                    _armoryTaskPropertyUpdateTransportModels,
                    IsDiscrepency,
                    OccurredOn,
                    BarracksId.Value);

            var response =
                await WebApiService.ArmoryTaskClientUpdate(armoryTaskClientUpdateTransportModel);

            if (response.Success)
            {
                if (response.RequiresEquipmentGroupReplace)
                {
                    var equipmentGroup = ArmoryDeviceGroupFactory.From(response.EquipmentGroup);
                    ArmoryService.SaveArmoryDeviceGroup(equipmentGroup);
                }

                if (response.RequiresEquipmentReplace)
                {
                    // The local device id is passed along, so the replacement record is saved
                    // under the same id as the original.
                    var equipment = ArmoryDeviceFactory.From(
                        response.Equipment,
                        ArmoryDeviceId.Value);

                    ArmoryService.SaveArmoryDevice(equipment, false);
                }
            }

            // False is returned only when the server reports failure. Skipped cases above return
            // true.
            return response.Success;
        }

        /// <summary>
        /// Fills BarracksId from the locally stored device, but only when the id is missing, a
        /// device id exists and the device is found. Otherwise BarracksId stays null.
        /// </summary>
        private void CheckBarracksId()
        {
            if (BarracksId != null)
            {
                return;
            }

            if (ArmoryDeviceId == null)
            {
                return;
            }

            var armoryDevice = ArmoryService.GetArmoryDevice(ArmoryDeviceId.Value, FacilityId);
            if (armoryDevice == null)
            {
                return;
            }

            this.BarracksId = armoryDevice.BarracksId;
        }

        #endregion Methods
    }
}
