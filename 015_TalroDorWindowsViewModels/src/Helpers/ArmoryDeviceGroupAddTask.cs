/*
 * Queued task that sends a newly added device group to the web API. Here BarracksId holds the
 * group's own id. A live task keeps the group object it was given. A rebuilt task reloads the
 * group from local storage by that id, so the latest stored attributes are sent. On success,
 * Execute saves the server's version of the group and publishes a sync event so listeners update
 * that group.
 */
namespace TalroDor.Windows.ViewModels.Helpers
{
    using System;
    using System.Threading.Tasks;

    using TalroDor.Web.Data.Enums;
    using TalroDor.Web.Data.TransferModels;
    using TalroDor.Windows.ViewModels.Interfaces;

    using PelbeNo.Common;

    public class ArmoryDeviceGroupAddTask : ArmoryDeviceTaskBase
    {
        #region Fields

        private readonly IArmoryDeviceGroup _armoryDeviceGroup;

        #endregion Fields

        #region Constructors

        public ArmoryDeviceGroupAddTask(IArmoryDeviceGroup armoryDeviceGroup, Guid facilityId)
            : base(ArmoryTaskType.ArmoryDeviceGroupAdd, facilityId)
        {
            this._armoryDeviceGroup = armoryDeviceGroup;
            // The group's id is stored in BarracksId. That is the id the rebuild constructor uses
            // to reload the group.
            BarracksId = armoryDeviceGroup.Id;
        }

        public ArmoryDeviceGroupAddTask(IArmoryTask task)
            : base(task)
        {
            if (TaskType != ArmoryTaskType.ArmoryDeviceGroupAdd || this.BarracksId == null)
            {
                throw new InvalidOperationException();
            }

            // Use the one that is in the database because addgroupattributes may have came in and super ceeded it.
            this._armoryDeviceGroup = this.ArmoryService.GetArmoryDeviceGroup(this.BarracksId.Value);
        }

        #endregion Constructors

        #region Methods

        public async override Task<bool> Execute()
        {
            if (BarracksId == null)
            {
                throw new NullReferenceException();
            }

            // If the group no longer exists locally, the task returns true without calling the
            // API, so it counts as handled.
            if (_armoryDeviceGroup == null)
            {
                return true;
            }

            var transportModel =
                new ArmoryTaskAddGroupTransportModel(
                    BarracksId.Value,
                    OccurredOn,
                    _armoryDeviceGroup.TeamColor,
                    _armoryDeviceGroup.Name,
                    _armoryDeviceGroup.IsAccessory);

            var response =
                await WebApiService.ArmoryTaskAddGroup(transportModel);

            if (response.Success)
            {
                var equipmentGroup = ArmoryDeviceGroupFactory.From(response.EquipmentGroup);
                this.ArmoryService.SaveArmoryDeviceGroup(equipmentGroup);

                // The event is raised only after the server's copy is saved, so listeners that
                // read from ArmoryService see the new data.
                var eventHub = Container.GetObject<IEventHub>();
                var eventArgs = EventArguments.ArmorySynchronizeOccurredEventArgs.CreateForGroupAddOrUpdate(
                    this,
                    equipmentGroup);

                eventHub.Publish(eventArgs);
            }

            return response.Success;
        }

        #endregion Methods
    }
}
