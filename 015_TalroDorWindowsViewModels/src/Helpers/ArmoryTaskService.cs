/*
 * Keeps local armory changes in step with a web API. Each device or group change is saved as a
 * persisted task, and while connected it is also put on an in-memory queue that a background
 * thread drains one task at a time. A manual reset event gates that thread: it is set when work is
 * queued and reset when the queue is empty or a full synchronization is running. Connectivity is
 * rechecked at construction, on network availability changes, on login while disconnected and
 * after a failed task, and a positive check reloads the facility's stored tasks into the queue.
 * SynchronizeLocalDatabase waits for the queue to empty, sends local timestamps, and applies the
 * server's adds, updates and deletes.
 */
using System;
using TalroDor.Data.Services;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using TalroDor.Common.Services;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using TalroDor.Web.Data.Client;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using TalroDor.Common.EventArguments;
using TalroDor.Data.Transports;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class ArmoryTaskService : IArmoryTaskService, IDisposable
    {
        /// <summary>
        /// Holds only tasks waiting to be sent. The persisted copy kept through the armory service
        /// stays until the task succeeds.
        /// </summary>
        private readonly ConcurrentQueue<ArmoryDeviceTaskBase> _tasksQueue = new ConcurrentQueue<ArmoryDeviceTaskBase>();
        /// <summary>
        /// Starts unset, so the worker thread blocks until a task is queued or the connection check
        /// requeues stored tasks.
        /// </summary>
        private readonly ManualResetEvent _taskQueueHandle = new ManualResetEvent(false);

        private readonly IWebApiService _webApiService;
        private readonly IArmoryService _armoryService;
        private readonly ILicenseProvider _licenseProvider;
        private readonly IEventHub _eventHub;
        private readonly NetUtility _netUtility;

        /// <summary>
        /// True only when login credentials exist and the internet is reachable. While false, new
        /// tasks are persisted but not queued.
        /// </summary>
        private bool _isConnectedToIceApi;
        /// <summary>
        /// Compared with Off so only one synchronization runs at a time. Compared with Running so
        /// the worker idles during one. Assigned only in OnSynchronizeStateChanged.
        /// </summary>
        private BarracksSyncState _barracksSyncState;

        /// <summary>
        /// Resolves the four dependencies from the container and passes them to the injecting
        /// constructor.
        /// </summary>
        public ArmoryTaskService() : this(
            Container.GetObject<IArmoryService>(),
            Container.GetObject<ILicenseProvider>(),
            Container.GetObject<IWebApiService>(),
            Container.GetObject<IEventHub>())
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

            NetworkChange.NetworkAvailabilityChanged +=
                (sender, args) => CheckInternetConnectionStatus();

            // Background, so the thread does not keep the process alive. It waits on the handle
            // until tasks exist.
            new Thread(ExecuteTaskThread) { IsBackground = true }.Start();

            // Runs after the worker is started, so a connection found now requeues persisted tasks
            // for a thread that is already waiting.
            CheckInternetConnectionStatus();
        }

        public void DeviceDeleted(Guid barracksId)
        {
            var task = new ArmoryDeviceLocationDeleteTask(barracksId, GetFacilityId());
            QueueTask(task);
        }

        /// <summary>
        /// Returns true only when a task was queued. Returns false if the device is not stored
        /// locally or the diff against the stored copy finds no changed properties.
        /// </summary>
        public bool DeviceInfoUpdated(IArmoryDevice armoryDevice, bool isDiscrepency)
        {
            var localArmoryDevice = _armoryService.GetArmoryDevice(armoryDevice.Id, armoryDevice.FacilityId);
            if (localArmoryDevice == null)
            {
                return false;
            }

            var propertyUpdates = new ArmoryTaskPropertyUpdateTransportModelDiffBuilder().Build(localArmoryDevice, armoryDevice);
            if (!propertyUpdates.Any())
            {
                return false;
            }

            var task = new ArmoryDeviceDeviceInfoUpdatedTask(
                armoryDevice,
                isDiscrepency,
                propertyUpdates);
            QueueTask(task);
            return true;
        }

        /// <summary>
        /// Queues a location add only for a locally stored device without a BarracksId; linked or
        /// unknown devices are skipped. The optional timestamp replaces the task's OccurredOn.
        /// </summary>
        public void DeviceSynced(Guid armoryDeviceId, Guid facilityId, DateTime? overrideOccurredOnDateTime = null)
        {
            var device = _armoryService.GetArmoryDevice(armoryDeviceId, facilityId);
            if (device == null || device.BarracksId.HasValue)
            {
                return;
            }
            var task = new ArmoryDeviceLocationAddTask(device, GetFacilityId());
            if (overrideOccurredOnDateTime != null)
            {
                task.OccurredOn = overrideOccurredOnDateTime.Value;
            }
            QueueTask(task);
        }

        public void GroupCreated(IArmoryDeviceGroup group)
        {
            var task = new ArmoryDeviceGroupAddTask(group, GetFacilityId());
            QueueTask(task);
        }

        public void GroupDeleted(Guid barracksId)
        {
            var task = new ArmoryDeviceGroupDeleteTask(barracksId, GetFacilityId());
            QueueTask(task);
        }

        /// <summary>
        /// Same rule as DeviceInfoUpdated: true only when the stored group exists and at least one
        /// property differs.
        /// </summary>
        public bool GroupUpdated(IArmoryDeviceGroup group)
        {
            var localGroup = _armoryService.GetArmoryDeviceGroup(group.Id);
            if (localGroup == null)
            {
                return false;
            }

            var propertyUpdates = new ArmoryTaskPropertyUpdateTransportModelDiffBuilder().Build(localGroup, group);
            if (!propertyUpdates.Any())
            {
                return false;
            }

            var task = new ArmoryDeviceGroupUpdateTask(group, propertyUpdates);
            QueueTask(task);
            return true;
        }

        public event EventHandler<BarracksSyncArgs> SynchronizeStateChanged;

        public async Task SynchronizeLocalDatabase()
        {
            // The check and the state change share the lock used by QueueTask, so two callers
            // cannot both pass the Off check and start.
            lock (this)
            {
                if (!_isConnectedToIceApi ||
                     _barracksSyncState != BarracksSyncState.Off)
                {
                    return;
                }

                OnSynchronizeStateChanged(BarracksSyncState.WaitingOnTaskQueue);
            }

            // Polls every 50 ms until the worker has dequeued all pending tasks, so queued local
            // changes are sent before the server's state is pulled.
            while (!_tasksQueue.IsEmpty)
            {
                Thread.Sleep(50);
            }

            // While Running, the worker resets the handle and idles. Tasks queued meanwhile wait
            // until the handle is updated at the end.
            OnSynchronizeStateChanged(BarracksSyncState.Running);

            var equipmentTransport = _armoryService.GetEquipmentTransport(GetFacilityId());

            // Only groups with a LastUpdated value are described to the server.
            // ToArmoryEquipmentRequestGroup would map a group without one to null, and the second
            // filter drops it.
            var equipmentGroupRequests = equipmentTransport.EquipmentGroupTransports
                .Where(x => x.ArmoryDeviceGroup.LastUpdated.HasValue)
                .Select(ToArmoryEquipmentRequestGroup)
                .Where(x => x != null);

            var response = await _webApiService.GetArmoryEquipmentResponse(equipmentGroupRequests);

            if (response.Success)
            {
                var equipmentGroups = new List<IArmoryDeviceGroup>();
                equipmentGroups.AddRange(response.EquipmentGroupsToAdd.Select(ArmoryDeviceGroupFactory.From));
                equipmentGroups.AddRange(response.EquipmentGroupsToUpdate.Select(ArmoryDeviceGroupFactory.From));

                var equipment = new List<IArmoryDevice>();
                // Added devices are built with a newly generated Guid, updated ones are not.
                equipment.AddRange(response.EquipmentToAdd.Select(x => ArmoryDeviceFactory.From(x, Guid.NewGuid())));
                equipment.AddRange(response.EquipmentToUpdate.Select(x => ArmoryDeviceFactory.From(x, Guid.Empty)));

                // Groups are saved before devices, and deletions follow the saves. A single event
                // then reports everything saved and deleted. Nothing is applied when the response
                // is unsuccessful.
                var savedGroups = _armoryService.SaveArmoryDeviceGroups(equipmentGroups);
                var savedDevices = _armoryService.SaveArmoryDevices(equipment);

                _armoryService.DeleteArmoryDevices(response.EquipmentToDelete, GetFacilityId());
                _armoryService.DeleteArmoryDeviceGroups(response.EquipmentGroupsToDelete, GetFacilityId());

                _eventHub.Publish(ArmorySynchronizeOccurredEventArgs.CreateForAll(this, savedGroups, savedDevices, response.EquipmentGroupsToDelete, response.EquipmentToDelete));
            }

            // Runs whether or not the response succeeded. It returns the state to Off and wakes
            // the worker if tasks were queued during synchronization.
            OnSynchronizeStateChanged(BarracksSyncState.Off);
            UpdateTaskQueueHandle();
        }

        /// <summary>
        /// Called from the network event, from login and from the worker thread. Each positive
        /// result discards the in-memory queue and reloads it from storage.
        /// </summary>
        private void CheckInternetConnectionStatus()
        {
            _isConnectedToIceApi = _webApiService.HasLoginCredentials
                && _netUtility.IsConnectedToInternet();

            if (_isConnectedToIceApi)
            {
                RequeAllTasks();
            }
        }

        private async void ExecuteTaskThread()
        {
            // Blocks on the handle each pass and leaves the loop once disposal has started.
            while (_taskQueueHandle.WaitOne() && !_disposed && !_disposing)
            {
                if (_barracksSyncState == BarracksSyncState.Running)
                {
                    _taskQueueHandle.Reset();
                    continue;
                }

                ArmoryDeviceTaskBase task;
                // On success the stored task is deleted. On failure it stays stored and
                // connectivity is rechecked; if still connected, every stored task, this one
                // included, is requeued.
                if (_tasksQueue.TryDequeue(out task))
                {
                    var successful = await task.Execute();
                    if (successful == true)
                    {
                        _armoryService.DeleteArmoryTask(task.Id);
                        UpdateTaskQueueHandle();
                    }
                    else
                    {
                        CheckInternetConnectionStatus();
                    }
                }
                else
                {
                    // An empty queue resets the handle so the next WaitOne blocks instead of
                    // looping.
                    UpdateTaskQueueHandle();
                }
            }
        }

        private Guid GetFacilityId()
        {
            return _licenseProvider.GetCustomer().FacilityId;
        }

        /// <summary>
        /// Persisting first lets a task outlive an offline period. It is queued only while
        /// connected; otherwise RequeAllTasks loads it after the next successful check.
        /// </summary>
        private void QueueTask(ArmoryDeviceTaskBase task)
        {
            lock (this)
            {
                _armoryService.SaveArmoryTask(task);
                if (!_isConnectedToIceApi)
                {
                    return;
                }
                _tasksQueue.Enqueue(task);
                _taskQueueHandle.Set();
            }
        }

        private void RequeAllTasks()
        {
            lock (this)
            {
                // Clearing before reloading keeps tasks from appearing twice, because queued tasks
                // also stay in storage until they succeed.
                _tasksQueue.Clear();
                _taskQueueHandle.Reset();
                var tasks = _armoryService.GetArmoryTasks(GetFacilityId())
                    .Select(ArmoryDeviceTaskBase.Create)
                    .ToArray();

                // With no stored tasks the handle stays reset and the worker keeps waiting.
                if (!tasks.Any())
                {
                    return;
                }

                tasks.ForEach(_tasksQueue.Enqueue);
                _taskQueueHandle.Set();
            }
        }

        /// <summary>
        /// Example: after a success with two tasks left, Count is 2, the handle is set, and the
        /// worker dequeues again without blocking.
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
            var requestDevices = ToArmoryEquipmentRequestDevices(equipmentGroupTransport.ArmoryDevices);
            var requestGroup = ToArmoryEquipmentRequestGroup(equipmentGroupTransport.ArmoryDeviceGroup, requestDevices);
            return requestGroup;
        }

        private static IEnumerable<ArmoryEquipmentRequestDevice> ToArmoryEquipmentRequestDevices(IEnumerable<IArmoryDevice> armoryDevices)
        {
            var equipmentArray = armoryDevices as IArmoryDevice[] ?? armoryDevices.ToArray();
            // Only devices with both BarracksId and LastUpdated are sent. If none qualify, an
            // empty array is returned. Otherwise a lazy sequence is returned.
            return !equipmentArray.Any(x => x.BarracksId.HasValue && x.LastUpdated.HasValue)
                ? new ArmoryEquipmentRequestDevice[] { }
                : equipmentArray.Where(x => x.BarracksId.HasValue && x.LastUpdated.HasValue)
                    .Select(x => new ArmoryEquipmentRequestDevice((Guid)x.BarracksId, (DateTime)x.LastUpdated));
        }

        private static ArmoryEquipmentRequestGroup ToArmoryEquipmentRequestGroup(IArmoryDeviceGroup armoryDeviceGroup, IEnumerable<ArmoryEquipmentRequestDevice> armoryEquipmentRequestDevices)
        {
            // A group without LastUpdated yields null, which SynchronizeLocalDatabase filters out.
            return armoryDeviceGroup.LastUpdated == null ? null : new ArmoryEquipmentRequestGroup(armoryDeviceGroup.Id, (DateTime)armoryDeviceGroup.LastUpdated, armoryEquipmentRequestDevices);
        }

        private void OnSynchronizeStateChanged(BarracksSyncState syncState)
        {
            // The field is stored before subscribers are notified. It is read by the worker loop
            // and by the guard in SynchronizeLocalDatabase.
            _barracksSyncState = syncState;
            var args = new BarracksSyncArgs(syncState);
            SynchronizeStateChanged?.Invoke(this, args);
        }

        private void WebApiServiceOnSuccessfulLogin(object sender, EventArgs eventArgs)
        {
            // A login while already connected does not reload the queue.
            if (!_isConnectedToIceApi)
            {
                CheckInternetConnectionStatus();
            }
        }

        #region Dispose pattern

        private bool _disposed;
        private bool _disposing;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls return early. Setting the handle wakes a worker blocked in WaitOne so
            // it can see the disposal flags and stop looping.
            lock (this)
            {
                if (_disposed)
                {
                    return;
                }
                if (disposing)
                {
                    _disposing = true;
                    _taskQueueHandle.Set();
                    _disposing = false;
                }
                _disposed = true;
            }
        }
        #endregion
    }
}
