/*
 * Records armory changes as tasks, with one call for each kind of device or group event. It also
 * synchronizes the local database asynchronously and raises SynchronizeStateChanged with
 * BarracksSyncArgs as that state changes.
 */
using System;
using System.Threading.Tasks;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Common.EventArguments;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IArmoryTaskService
    {
        event EventHandler<BarracksSyncArgs> SynchronizeStateChanged;

        #region Methods

        void DeviceSynced(Guid armoryDeviceId, Guid facilityId, DateTime? overrideOccurredOnDateTime = null);

        void DeviceDeleted(Guid barracksId);

        bool DeviceInfoUpdated(IArmoryDevice armoryDevice, bool isDiscrepency);

        void GroupCreated(IArmoryDeviceGroup group);

        void GroupDeleted(Guid barracksId);

        bool GroupUpdated(IArmoryDeviceGroup group);

        Task SynchronizeLocalDatabase();

        #endregion Methods
    }
}
