/*
 * Queued task that reports the deletion of the device group identified by BarracksId to the web
 * API. If the server answers with a group to replace, that group is saved locally.
 */
namespace TalroDor.Windows.ViewModels.Helpers
{
    using System;
    using System.Threading.Tasks;

    using TalroDor.Web.Data.Enums;
    using TalroDor.Web.Data.TransferModels;
    using TalroDor.Windows.ViewModels.Interfaces;

    public class ArmoryDeviceGroupDeleteTask : ArmoryDeviceTaskBase
    {
        #region Constructors

        /// <summary>
        /// A new task needs only the group id and facility id. No InfoBlob is written for
        /// deletions.
        /// </summary>
        public ArmoryDeviceGroupDeleteTask(Guid barracksId, Guid facilityid)
            : base(ArmoryTaskType.ArmoryDeviceGroupDelete, facilityid)
        {
            BarracksId = barracksId;
        }

        /// <summary>
        /// Rebuilding fails fast if the stored task has another type or has no group id.
        /// </summary>
        public ArmoryDeviceGroupDeleteTask(IArmoryTask task)
            : base(task)
        {
            if (TaskType != ArmoryTaskType.ArmoryDeviceGroupDelete || BarracksId == null)
            {
                throw new InvalidOperationException();
            }
        }

        #endregion Constructors

        #region Methods

        public async override Task<bool> Execute()
        {
            if (BarracksId == null)
            {
                throw new NullReferenceException();
            }

            var armoryMappingReloadModel = new ArmoryTaskDeleteGroupTransportModel
                                               {
                                                   BarracksId = BarracksId.Value,
                                                   OccuredDateTime = OccurredOn
                                               };

            var response = await WebApiService.ArmoryTaskDeleteGroup(armoryMappingReloadModel);
            // A replacement group is saved only when the call succeeds and the server sets
            // RequiresReplace. Otherwise local storage is left as it is.
            if (response.Success && response.RequiresReplace)
            {
                var equipmentGroup = ArmoryDeviceGroupFactory.From(response.EquipmentGroup);
                this.ArmoryService.SaveArmoryDeviceGroup(equipmentGroup);
            }

            // Returns false when the server reports failure. Nothing local is changed in that
            // case.
            return response.Success;
        }

        #endregion Methods
    }
}
