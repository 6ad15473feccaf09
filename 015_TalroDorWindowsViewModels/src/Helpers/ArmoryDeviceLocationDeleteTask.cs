/*
 * Asks the server to unregister the location identified by BarracksId. One constructor takes the
 * ids directly. The other restores a stored task and rejects one of another type or with no id.
 * Execute sends the id with OccurredOn. When the server succeeds and requests a group replace, it
 * saves the returned group locally. It returns the response's Success flag.
 */
using System;
using System.Threading.Tasks;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class ArmoryDeviceLocationDeleteTask : ArmoryDeviceTaskBase
    {
        public ArmoryDeviceLocationDeleteTask(Guid barracksId, Guid facilityId)
            : base(ArmoryTaskType.UnregisterLocation, facilityId)
        {
            BarracksId = barracksId;
        }

        public ArmoryDeviceLocationDeleteTask(IArmoryTask task)
            : base(task)
        {
            if (TaskType != ArmoryTaskType.UnregisterLocation || BarracksId == null)
            {
                throw new InvalidOperationException();
            }
        }

        public override async Task<bool> Execute()
        {
            // This guard comes before BarracksId.Value is read.
            if (BarracksId == null)
            {
                throw new InvalidOperationException();
            }

            var armoryTaskDeleteLocationTransportModel = new ArmoryTaskDeleteLocationTransportModel(BarracksId.Value, OccurredOn);
            var response = await WebApiService.ArmoryTaskDeleteLocation(armoryTaskDeleteLocationTransportModel);

            // A failure returns false. A success with no group replace returns true with no local
            // change.
            if (!response.Success || !response.RequiresEquipmentGroupReplace)
            {
                return response.Success;
            }

            var armoryDeviceGroup = ArmoryDeviceGroupFactory.From(response.EquipmentGroup);
            ArmoryService.SaveArmoryDeviceGroup(armoryDeviceGroup);

            return response.Success;
        }
    }
}
