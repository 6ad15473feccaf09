/*
 * Turns changes to armory devices and groups into tasks, stores each one through the armory
 * service, and, while the web API is reachable, hands them to a background thread that runs them
 * in order and deletes each stored task once it succeeds. Connectivity is rechecked on network
 * availability changes, on successful logins and after a failed task run; whenever the check finds
 * a connection, every stored task is reloaded into the queue, so tasks saved while offline run
 * later. SynchronizeLocalDatabase waits for the queue to drain and pauses the worker through the
 * Updating state. It then sends the local last-updated stamps to the API and applies the returned
 * adds, updates and deletes locally. The queue, wait handle, connection flag and sync state are
 * shared by callers, the worker thread and the sync method.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using TalroDor.Common;
using TalroDor.Common.Enums;
using TalroDor.Common.EventArguments;
using TalroDor.Common.Services;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Data.SQL.Helpers;
using TalroDor.Data.Transports;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;

namespace TalroDor.Data.SQL
{
    public partial class ArmoryTaskService : IArmoryTaskService, IDisposable
    {
        #region Events

        public event EventHandler<BarracksSyncArgs> SynchronizeStateChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Resolves all four dependencies from Container and defers to the injecting constructor.
        /// </summary>
        public ArmoryTaskService() : this(Container.GetObject<IArmoryService>(),
            Container.GetObject<ILicenseProvider>(), Container.GetObject<IWebApiService>(), Container.GetObject<IEventHub>())
        {
        }

        public ArmoryTaskService(IArmoryService armoryService, ILicenseProvider licenseProvider, IWebApiService webApiService, IEventHub eventHub)
        {
            _armoryService = armoryService;
            _licenseProvider = licenseProvider;
            _webApiService = webApiService;
            _eventHub = eventHub;
            _webApiService.SuccessfulLogin += WebApiServiceOnSuccessfulLogin;
            _netUtility = new NetUtility();
            NetworkChange.NetworkAvailabilityChanged += (sender, args) =>
            {
                CheckInternetConnectionStatus();
            };
            // The worker starts before the first connectivity check; if that check finds a
            // connection, stored tasks are requeued and the handle is set, waking the worker.
            new Thread(ExecuteTaskThread) { IsBackground = true }.Start();
            CheckInternetConnectionStatus();
        }

        #endregion

        #region IArmoryTaskService

        public void DeviceDeleted(Guid barracksId)
        {
            var deviceDeleteTask = new ArmoryDeviceLocationDeleteTask(barracksId, GetFacilityId());
            QueueTask(deviceDeleteTask);
        }

        /// <summary>
        /// Returns true only when the device exists locally and the diff builder finds at least one
        /// changed property; the queued task carries just those changes.
        /// </summary>
        public bool DeviceInfoUpdated(ArmoryDevice armoryDevice, bool isDiscrepency)
        {
            var existingDevice = _armoryService.GetArmoryDevice(armoryDevice.Id, armoryDevice.FacilityId);

            if (existingDevice == null) return false;            

            var updateModels = new ArmoryTaskPropertyUpdateTransportModelDiffBuilder().Build(existingDevice, armoryDevice);

            if (!updateModels.Any())
                return false;

            var deviceInfoUpdatedTask = new ArmoryDeviceDeviceInfoUpdatedTask(armoryDevice, isDiscrepency, updateModels);

            QueueTask(deviceInfoUpdatedTask);

            return true;
        }

        public IEnumerable<ArmoryDevice> DevicesInfoUpdated(List<ArmoryDevice> armoryDevices, Guid facilityId, bool isDiscrepency)
        {
            var updateDevices = new List<ArmoryDevice>();
            // Existing devices are fetched once for the facility; if there are none, an empty list
            // is returned even when armoryDevices is not empty.
            var existingDevices = _armoryService.GetArmoryDevices(facilityId);

            if (!existingDevices.Any())
                return updateDevices;

            foreach (var armoryDevice in armoryDevices)
            {
                var existingDevice = existingDevices.FirstOrDefault(x=> x.Id == armoryDevice.Id);

                if (existingDevice == null) continue;

                var updateModels = new ArmoryTaskPropertyUpdateTransportModelDiffBuilder().Build(existingDevice, armoryDevice);

                if (!updateModels.Any())
                    continue;

                var deviceInfoUpdatedTask = new ArmoryDeviceDeviceInfoUpdatedTask(armoryDevice, isDiscrepency, updateModels);
                updateDevices.Add(armoryDevice);

                QueueTask(deviceInfoUpdatedTask);
            }

            // Only devices that actually produced a queued task are returned.
            return updateDevices;
        }
        
        public void DeviceSynced(Guid armoryDeviceId, Guid facilityId, DateTime? overrideOccurredOnDateTime = null)
        {
            var armoryDevice = _armoryService.GetArmoryDevice(armoryDeviceId, facilityId);
            
            // Unknown devices, and devices that already have a BarracksId, are not queued for a
            // location add.
            if (armoryDevice == null || armoryDevice.BarracksId.HasValue) return;

            var deviceLocationAddTask = new ArmoryDeviceLocationAddTask(armoryDevice, GetFacilityId());

            // When an override is given, the task's OccurredOn is replaced with it.
            if (overrideOccurredOnDateTime != null)
            {
                deviceLocationAddTask.OccurredOn = overrideOccurredOnDateTime.Value;
            }

            QueueTask(deviceLocationAddTask);
        }
        public void GroupCreated(ArmoryDeviceGroup group)
        {
            var deviceGroupAddTask = new ArmoryDeviceGroupAddTask(group, GetFacilityId());
            QueueTask(deviceGroupAddTask);
        }

        public void GroupDeleted(Guid barracksId)
        {
            var deviceGroupDeleteTask = new ArmoryDeviceGroupDeleteTask(barracksId, GetFacilityId());
            QueueTask(deviceGroupDeleteTask);
        }

        /// <summary>
        /// Same rule as DeviceInfoUpdated: true only when the group exists and has at least one
        /// changed property.
        /// </summary>
        public bool GroupUpdated(ArmoryDeviceGroup group)
        {
            var existingGroup = _armoryService.GetArmoryDeviceGroup(group.Id);

            if (existingGroup == null) return false;
            
            var updateModels = new ArmoryTaskPropertyUpdateTransportModelDiffBuilder().Build(existingGroup, group);

            if (!updateModels.Any())
                return false;

            var deviceGroupUpdateTask = new ArmoryDeviceGroupUpdateTask(group, updateModels);

            QueueTask(deviceGroupUpdateTask);

            return true;
        }

        /// <summary>
        /// Returns only the groups that produced a task; an empty list when the service has no
        /// groups for the facility.
        /// </summary>
        public IEnumerable<ArmoryDeviceGroup> GroupsUpdated(List<ArmoryDeviceGroup> groups, Guid facilityId)
        {
            var updatedGroups = new List<ArmoryDeviceGroup>();
            var existingGroups = _armoryService.GetArmoryDeviceGroups(facilityId);

            if (!existingGroups.Any())
                return updatedGroups;

            foreach (var group in groups)
            {
                var existingGroup = existingGroups.FirstOrDefault(x=> x.Id == group.Id);

                if (existingGroup == null) continue;

                var updateModels = new ArmoryTaskPropertyUpdateTransportModelDiffBuilder().Build(existingGroup, group);

                if (!updateModels.Any())
                    continue;

                var deviceGroupUpdatedTask = new ArmoryDeviceGroupUpdateTask(group, updateModels);
                updatedGroups.Add(group);

                QueueTask(deviceGroupUpdatedTask);
            }

            return updatedGroups;
        }
        
        public async Task SynchronizeLocalDatabase()
        {
            // The lock makes only one caller move the state from Ready to Sychronizing; the method
            // returns without doing anything when disconnected or when a sync is already under
            // way.
            lock (this)
            {
                if (!_isConnectedToIceApi || _barracksSyncState != BarracksSyncState.Ready)
                    return;

                OnSynchronizeStateChanged(BarracksSyncState.Sychronizing);
            }

            // Blocks the calling thread in 50 ms steps until the worker has dequeued every pending
            // task. The queue counts as empty as soon as its last task is dequeued.
            while (!_tasksQueue.IsEmpty)
            {
                Thread.Sleep(50);
            }
            
            // In the Updating state the worker resets the handle and idles, so tasks queued during
            // the sync wait until the final UpdateTaskQueueHandle call.
            OnSynchronizeStateChanged(BarracksSyncState.Updating);

            // Only groups with a LastUpdated value are sent; each one lists its devices that have
            // both a BarracksId and a LastUpdated value.
            var equipmentRequestGroups = _armoryService.GetEquipmentTransport(GetFacilityId()).EquipmentGroupTransports
                .Where(x => x.ArmoryDeviceGroup.LastUpdated != null).Select(ToArmoryEquipmentRequestGroup)
                .Where(x => x != null);

            var response = await _webApiService.GetArmoryEquipmentResponse(equipmentRequestGroups);

            if (response.Success)
            {
                var groupsToUpdate = new List<ArmoryDeviceGroup>();

                groupsToUpdate.AddRange(response.EquipmentGroupsToAdd.Select(ArmoryDeviceGroupFactory.From));
                groupsToUpdate.AddRange(response.EquipmentGroupsToUpdate.Select(ArmoryDeviceGroupFactory.From));

                var devicesToUpdate = new List<ArmoryDevice>();

                // Equipment to add is given a newly generated Guid, while equipment to update
                // passes Guid.Empty to the factory.
                devicesToUpdate.AddRange(response.EquipmentToAdd.Select(x => ArmoryDeviceFactory.From(x, Guid.NewGuid())));
                devicesToUpdate.AddRange(response.EquipmentToUpdate.Select(x => ArmoryDeviceFactory.From(x, Guid.Empty)));

                // Groups are saved before devices, and devices are deleted before groups.
                var updatedGroups = _armoryService.SaveArmoryDeviceGroups(groupsToUpdate);
                var updatedDevices = _armoryService.SaveArmoryDevices(devicesToUpdate, GetFacilityId());

                _armoryService.DeleteArmoryDevices(response.EquipmentToDelete, GetFacilityId());
                _armoryService.DeleteArmoryDeviceGroups(response.EquipmentGroupsToDelete, GetFacilityId());

                // Subscribers receive the saved groups sorted by Name and the devices by
                // DeviceName, along with the deleted ids.
                _eventHub.Publish(ArmorySynchronizeOccurredEventArgs.CreateForAll(this, updatedGroups.OrderBy(x=> x.Name), updatedDevices.OrderBy(x=> x.DeviceName),response.EquipmentGroupsToDelete, response.EquipmentToDelete));
            }

            // The state returns to Ready even when the response reports failure; the handle is
            // then set again if tasks queued up meanwhile.
            OnSynchronizeStateChanged(BarracksSyncState.Ready);
            UpdateTaskQueueHandle();
        }

        #endregion

        #region Methods

        private void CheckInternetConnectionStatus()
        {
            // Counts as connected only when login credentials are stored and the internet check
            // passes.
            _isConnectedToIceApi = _webApiService.HasLoginCredentials && _netUtility.IsConnectedToInternet();

            if (_isConnectedToIceApi)
                RequeAllTasks();
        }

        /// <summary>
        /// Runs on a dedicated background thread. Because it is async void with no synchronization
        /// context, code after each await continues on a thread-pool thread rather than this one.
        /// Each pass handles at most one task.
        /// </summary>
        private async void ExecuteTaskThread()
        {
            while (_taskQueueHandle.WaitOne())
            {
                // Set by Dispose, which also signals the handle so this check is reached.
                if (_disposed || _disposing) break;

                if (_barracksSyncState == BarracksSyncState.Updating)
                {
                    _taskQueueHandle.Reset();
                    continue;
                }

                if (_tasksQueue.TryDequeue(out var task))
                {
                    // On failure the connection is rechecked. If still connected, the queue is
                    // cleared and rebuilt from storage, so the failed task, which was never
                    // deleted there, runs again in stored order. If disconnected, it stays only in
                    // storage.
                    var success = await task.Execute();

                    if (success)
                    {
                        _armoryService.DeleteArmoryTask(task.Id);
                        UpdateTaskQueueHandle();
                    }
                    else
                        CheckInternetConnectionStatus();
                }
                else
                    UpdateTaskQueueHandle();
            }
        }
        
        private Guid GetFacilityId()
        {
            return _licenseProvider.GetCustomer().FacilityId;
        }

        /// <summary>
        /// Saving comes first so a task created offline survives and is picked up by the next
        /// RequeAllTasks.
        /// </summary>
        private void QueueTask(ArmoryDeviceTaskBase task)
        {
            lock (this)
            {
                _armoryService.SaveArmoryTask(task.ToArmoryTask());

                if (!_isConnectedToIceApi) return;

                _tasksQueue.Enqueue(task);
                _taskQueueHandle.Set();
            }
        }

        private void RequeAllTasks()
        {
            lock (this)
            {
                // Clearing before reloading keeps tasks already in the queue from appearing twice.
                _tasksQueue.Clear();
                _taskQueueHandle.Reset();

                var copyOfCache = _armoryService.GetArmoryTasks(GetFacilityId()).Select(ArmoryDeviceTaskBase.Create).ToArray();

                if (!copyOfCache.Any()) return;

                copyOfCache.ForEach(_tasksQueue.Enqueue);

                _taskQueueHandle.Set();
            }
        }

        /// <summary>
        /// Keeps the handle in step with the queue: set while any task remains, reset when empty so
        /// the worker blocks.
        /// </summary>
        private void UpdateTaskQueueHandle()
        {
            if (_tasksQueue.Count > 0)
            {
                _taskQueueHandle.Set();
            }
            else
            {
                _taskQueueHandle.Reset();
            }
        }

        private ArmoryEquipmentRequestGroup ToArmoryEquipmentRequestGroup(EquipmentGroupTransport equipmentGroupTransport)
        {
            var armoryDeviceRequests = ToArmoryEquipmentRequestDevices(equipmentGroupTransport.ArmoryDevices);
            return ToArmoryEquipmentRequestGroup(equipmentGroupTransport.ArmoryDeviceGroup, armoryDeviceRequests);
        }

        private static IEnumerable<ArmoryEquipmentRequestDevice> ToArmoryEquipmentRequestDevices(IEnumerable<ArmoryDevice> armoryDevices)
        {
            // Materialises the sequence once, since it is scanned twice. The result is an empty
            // array when no device qualifies, otherwise a lazily filtered sequence.
            var devices = armoryDevices as ArmoryDevice[] ?? armoryDevices.ToArray();

            if (!devices.Any(x => x.BarracksId != null && x.LastUpdated != null))
                return Array.Empty<ArmoryEquipmentRequestDevice>();
            
            return devices.Where(x => x.BarracksId != null && x.LastUpdated != null).Select(x => new ArmoryEquipmentRequestDevice(x.BarracksId.Value, x.LastUpdated.Value));
        }

        private static ArmoryEquipmentRequestGroup ToArmoryEquipmentRequestGroup(ArmoryDeviceGroup armoryDeviceGroup, IEnumerable<ArmoryEquipmentRequestDevice> armoryEquipmentRequestDevices)
        {
            // Groups without LastUpdated give null, which SynchronizeLocalDatabase filters out.
            if (armoryDeviceGroup.LastUpdated == null) return null;

            return new ArmoryEquipmentRequestGroup(armoryDeviceGroup.Id, armoryDeviceGroup.LastUpdated.Value, armoryEquipmentRequestDevices);
        }

        #endregion

        #region EventHandlers

        private void OnSynchronizeStateChanged(BarracksSyncState syncState)
        {
            // The state is stored before subscribers run, and the event is raised on the calling
            // thread.
            _barracksSyncState = syncState;
            var args = new BarracksSyncArgs(syncState);
            SynchronizeStateChanged?.Invoke(this, args);
        }

        private void WebApiServiceOnSuccessfulLogin(object sender, EventArgs eventArgs)
        {
            // Only a disconnected service rechecks, so a login while already connected does not
            // requeue every task.
            if (_isConnectedToIceApi == false)
            {
                CheckInternetConnectionStatus();
            }
        }

        #endregion
    }
}
