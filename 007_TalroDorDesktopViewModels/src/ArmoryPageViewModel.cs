/*
 * Backs the armory settings page by keeping the facility's device groups, each holding device view
 * models, in step with the armory service, the task service and other listeners on the event hub.
 * Devices arrive through many event handlers: Zigbee status and sync messages, RS-485 discovery
 * hits, USB and Ethernet CCM events, and RFID hallway and EMV reader events. Each handler builds a
 * candidate view model, looks for an existing device sharing an identity address, and then either
 * adds the candidate to the default group or copies the new data onto the match and saves it.
 * GroupStatus and FindDeviceStatus are shared gates read by most command predicates. Long
 * operations move GroupStatus away from Ready while they run, and code that reads or reshapes
 * Groups locks the Groups collection. The constructor loads the groups and then synchronizes, and
 * unloading the page saves every changed group and device on a new thread.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.EventArguments;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Data.SQL.Helpers;
using TalroDor.Data.Transports;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.RFID;
using PelbeNo.IO.Ports.RFID.EventArguments;
using PelbeNo.IO.Ports.RS485;
using PelbeNo.IO.Ports.RS485.Target.Messages;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Utility;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// The self-typed base provides the expression-based GetValue, SetValue and OnPropertyChanged
    /// used by every property here, and receives the localized page title and the Settings page
    /// type.
    /// </summary>
    public class ArmoryPageViewModel : IcePageViewModel<ArmoryPageViewModel>
    {
        #region Fields
        /// <summary>
        /// Services resolved from the container in the constructor. ArmoryService reads and writes
        /// groups and devices for a facility. ArmoryTaskService is told of each creation, deletion
        /// and update, and runs the local database synchronization.
        /// </summary>
        protected IArmoryService ArmoryService;
        protected IArmoryTaskService ArmoryTaskService;
        protected ISystemInformationService SystemInformationService;
        protected INotificationService NotificationService;
        protected IFentetroCommunicatorCollectionService FentetroCommunicatorCollectionService;
        /// <summary>
        /// Starts from the stored system information and then follows AutoSyncChanged events. When
        /// false, a client sync request still registers the device, but the device is not accepted
        /// and no notification is raised.
        /// </summary>
        private bool _autoSync;
        /// <summary>
        /// Static, so the check-and-set in FindDevices is serialized across every instance of this
        /// view model and not just this one.
        /// </summary>
        private static readonly object LockObject = new object();
        /// <summary>
        /// Set while DeselectDevices clears selections, so ArmoryDeviceGroupPropertyChanged skips
        /// the per-group notifications. DeselectDevices raises the two summary notifications once
        /// at the end instead.
        /// </summary>
        private bool _isDeselecting;
        /// <summary>
        /// Ids of devices deleted here with a database update. CreateTasksAndSaveForAllUpdates
        /// copies and clears them under the Groups lock and sends them in one synchronize event.
        /// </summary>
        private readonly List<Guid> _pendingDeviceIdsToDelete = new List<Guid>();
        #endregion // Fields

        #region Constructors
        /// <summary>
        /// Order matters. Services and Groups must exist before CreateCommands runs, and the
        /// commands must exist before FullRefresh builds group and device view models, because
        /// every builder and group constructor is handed DeleteDeviceCommand, StartRfidEditCommand,
        /// DeleteGroupCommand or GroupSelectionCommand.
        /// </summary>
        public ArmoryPageViewModel()
            : base(DisplayResources.Armory, PelbeNo.Windows.Enums.IcePageType.Settings)
        {
            NotificationService = Container.GetObject<INotificationService>();
            ArmoryService = Container.GetObject<IArmoryService>();
            ArmoryTaskService = Container.GetObject<IArmoryTaskService>();
            SystemInformationService = Container.GetObject<ISystemInformationService>();
            FentetroCommunicatorCollectionService = Container.GetObject<IFentetroCommunicatorCollectionService>();
            // IsCcmConnected mirrors whether the communicator collection reports any connected
            // device after each update, and its setter makes commands re-evaluate.
            FentetroCommunicatorCollectionService.CommunicatorsUpdated += (sender, args) => IsCcmConnected = args.Sender.AnyConnectedDevices;
            Groups = new ConcurrentObservableCollection<ArmoryDeviceGroupViewModel>();
            // Read once here; later changes arrive through OnAutoSyncChanged.
            _autoSync = SystemInformationService.GetSystemInformation().AutoSync;

            CreateCommands();
            SubscribeToEvents();
            FullRefresh();
        }
        #endregion // Constructors

        #region Public Properties
        /// <summary>
        /// The setter also raises a change for CanFindDevices, which depends on this value, and
        /// then asks relay commands to requery CanExecute so the Find button follows the
        /// connection.
        /// </summary>
        public bool IsCcmConnected
        {
            get
            {
                return GetValue(c => c.IsCcmConnected);
            }
            set
            {
                SetValue(c => c.IsCcmConnected, value, c => c.CanFindDevices);
                RelayCommand.FireCanExecuteChanged();
            }
        }

        /// <summary>
        /// Ready allows the gated commands, while Busy, Sort, Saving and Loading mark work in
        /// progress. Each set triggers a CanExecute requery so the buttons enable and disable with
        /// the status.
        /// </summary>
        public GroupStatus GroupStatus
        {
            get
            {
                return GetValue(c => c.GroupStatus);
            }
            set
            {
                SetValue(c => c.GroupStatus, value);
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public ConcurrentObservableCollection<ArmoryDeviceGroupViewModel> Groups
        {
            get { return GetValue(c => c.Groups); }
            set { SetValue(c => c.Groups, value); }
        }

        /// <summary>
        /// The group currently shown. It is reset to DefaultGroup after loading and when the shown
        /// group is deleted.
        /// </summary>
        public ArmoryDeviceGroupViewModel SelectedGroupPage
        {
            get { return GetValue(c => c.SelectedGroupPage); }
            set { SetValue(c => c.SelectedGroupPage, value); }
        }

        /// <summary>
        /// Flattens every device in every group in order through a deferred SelectMany. The
        /// lookups, counts and selection checks below all go through it.
        /// </summary>
        public IEnumerable<ArmoryDeviceViewModel> AllDevices
        {
            get
            {
                lock (Groups)
                {
                    return Groups.SelectMany(x => x.Devices);
                }
            }
        }

        /// <summary>
        /// Non-null while an RFID assignment is in progress. Changing it also notifies
        /// RfidEditModeEnabled and CanClearRfidOnCurrentDevice, which are computed from it.
        /// </summary>
        public ArmoryDeviceViewModel DeviceToAssignRfid
        {
            get { return GetValue(c => c.DeviceToAssignRfid); }
            set { SetValue(c => c.DeviceToAssignRfid, value, c => c.RfidEditModeEnabled, c => c.CanClearRfidOnCurrentDevice); }
        }

        /// <summary>
        /// Cleared when editing starts and when the address is cleared. It becomes the Updated
        /// resource on a successful read, or conflict text naming the device that already holds the
        /// tag.
        /// </summary>
        public string RfidEditStatus
        {
            get { return GetValue(c => c.RfidEditStatus); }
            set { SetValue(c => c.RfidEditStatus, value); }
        }

        /// <summary>
        /// The group whose Id equals the facility id. It receives newly found devices and the
        /// devices of deleted groups, and CanDeleteGroup refuses it.
        /// </summary>
        public ArmoryDeviceGroupViewModel DefaultGroup
        {
            get { return GetValue(c => c.DefaultGroup); }
            set { SetValue(c => c.DefaultGroup, value); }
        }

        #region Commands
        public ICommand SlaveCheckCommand
        {
            get { return GetValue(c => c.SlaveCheckCommand); }
            set { SetValue(c => c.SlaveCheckCommand, value); }
        }

        /// <summary>
        /// Constant false, so SlaveCheckCommand's predicate never allows execution.
        /// </summary>
        public bool CanSlaveCheck
        {
            get { return false; }
        }

        public ICommand FindDevicesCommand
        {
            get { return GetValue(c => c.FindDevicesCommand); }
            set { SetValue(c => c.FindDevicesCommand, value); }
        }

        /// <summary>
        /// Active from FindDevices until FindDevicesThread finishes sending. While Active, status
        /// responses from unsynced clients and host-synced responses lead to a force sync.
        /// </summary>
        public FindDeviceStatus FindDeviceStatus
        {
            get { return GetValue(c => c.FindDeviceStatus); }
            set { SetValue(c => c.FindDeviceStatus, value); }
        }

        public bool CanFindDevices
        {
            get { return GroupStatus == GroupStatus.Ready && FindDeviceStatus == FindDeviceStatus.Finished && IsCcmConnected; }
        }

        public ICommand SynchronizeCommand
        {
            get { return GetValue(c => c.SynchronizeCommand); }
            set { SetValue(c => c.SynchronizeCommand, value); }
        }

        /// <summary>
        /// Same as CanFindDevices without the connection test, so synchronizing does not need a
        /// connected CCM.
        /// </summary>
        public bool CanSynchronize
        {
            get
            {
                return GroupStatus == GroupStatus.Ready && FindDeviceStatus == FindDeviceStatus.Finished;
            }
        }

        public ICommand AddGroupCommand
        {
            get { return GetValue(c => c.AddGroupCommand); }
            set { SetValue(c => c.AddGroupCommand, value); }
        }

        public bool CanAddGroup
        {
            get { return GroupStatus == GroupStatus.Ready && FindDeviceStatus == FindDeviceStatus.Finished; }
        }

        public ICommand DeleteGroupCommand
        {
            get { return GetValue(c => c.DeleteGroupCommand); }
            set { SetValue(c => c.DeleteGroupCommand, value); }
        }

        public ICommand DeleteDeviceCommand
        {
            get { return GetValue(c => c.DeleteDeviceCommand); }
            set { SetValue(c => c.DeleteDeviceCommand, value); }
        }

        public ICommand StartRfidEditCommand
        {
            get { return GetValue(c => c.StartRfidEditCommand); }
            set { SetValue(c => c.StartRfidEditCommand, value); }
        }

        public ICommand CancelRfidEditCommand
        {
            get { return GetValue(c => c.CancelRfidEditCommand); }
            set { SetValue(c => c.CancelRfidEditCommand, value); }
        }

        public bool RfidEditModeEnabled
        {
            get { return DeviceToAssignRfid != null; }
        }

        public ICommand ClearRfidOnCurrentDeviceCommand
        {
            get { return GetValue(c => c.ClearRfidOnCurrentDeviceCommand); }
            set { SetValue(c => c.ClearRfidOnCurrentDeviceCommand, value); }
        }

        /// <summary>
        /// Requires both an edit in progress and an address already set on that device.
        /// </summary>
        public bool CanClearRfidOnCurrentDevice
        {
            get { return DeviceToAssignRfid != null && !string.IsNullOrEmpty(DeviceToAssignRfid.RfidAddress); }
        }

        public ICommand GroupSelectionCommand
        {
            get { return GetValue(c => c.GroupSelectionCommand); }
            set { SetValue(c => c.GroupSelectionCommand, value); }
        }

        public ICommand DeviceSelectionCommand
        {
            get { return GetValue(c => c.DeviceSelectionCommand); }
            set { SetValue(c => c.DeviceSelectionCommand, value); }
        }

        public ICommand PingSelectedDevicesCommand
        {
            get { return GetValue(c => c.PingSelectedDevicesCommand); }
            set { SetValue(c => c.PingSelectedDevicesCommand, value); }
        }

        public ICommand DeleteSelectedDevicesCommand
        {
            get { return GetValue(c => c.DeleteSelectedDevicesCommand); }
            set { SetValue(c => c.DeleteSelectedDevicesCommand, value); }
        }
        #endregion // Commands

        /// <summary>
        /// True when any device in any group is selected. It is refreshed through
        /// ArmoryDeviceGroupPropertyChanged whenever a group's HasSelectedDevice changes.
        /// </summary>
        public bool EditModeEnabled
        {
            get { return AllDevices.Any(x => x.IsSelected); }
        }

        /// <summary>
        /// Selected count wrapped in parentheses; for example, three selected devices across two
        /// groups display "(3)".
        /// </summary>
        public string SelectedCountDisplay
        {
            get { return $"({AllDevices.Count(x => x.IsSelected)})"; }
        }

        public ICommand DeselectDevicesCommand
        {
            get { return GetValue(c => c.DeselectDevicesCommand); }
            set { SetValue(c => c.DeselectDevicesCommand, value); }
        }

        public string LoadingMessage
        {
            get { return GetValue(c => c.LoadingMessage); }
            set { SetValue(c => c.LoadingMessage, value); }
        }
        #endregion // Public Properties

        #region Public Methods
        /// <summary>
        /// Saves pending edits on a new thread so the unload call returns at once. Passing false
        /// means the save is skipped unless GroupStatus is Ready at that moment.
        /// </summary>
        public override void PageUnloaded()
        {
            base.PageUnloaded();
            new Thread(s => CreateTasksAndSaveForAllUpdates(false)).Start();
        }
        #endregion // Public Methods

        #region Private Methods
        /// <summary>
        /// Each command pairs an action with a predicate. The group and device commands are handed
        /// to every view model built later, so this must run before any group or device exists.
        /// DeleteDeviceCommand passes true so user deletes reach the database.
        /// </summary>
        private void CreateCommands()
        {
            SlaveCheckCommand = new RelayCommand(p => SlaveCheck(), p => CanSlaveCheck);
            FindDevicesCommand = new RelayCommand(p => FindDevices(), p => CanFindDevices);
            SynchronizeCommand = new RelayCommand(p => Synchronize(), p => CanSynchronize);
            AddGroupCommand = new RelayCommand(p => AddGroup(), p => CanAddGroup);
            // Async command, so the task returned by DeleteGroup covers the whole background
            // removal.
            DeleteGroupCommand = new AsyncRelayCommand<ArmoryDeviceGroupViewModel>(DeleteGroup, CanDeleteGroup);
            DeleteDeviceCommand = new RelayCommand(p => DeleteDevice(p as ArmoryDeviceViewModel, true), p => CanDeleteDevice(p as ArmoryDeviceViewModel));
            StartRfidEditCommand = new RelayCommand<ArmoryDeviceViewModel>(StartRfidEdit, CanStartRfidEdit);
            CancelRfidEditCommand = new RelayCommand(p => CancelRfidEdit(), p => RfidEditModeEnabled);
            ClearRfidOnCurrentDeviceCommand = new RelayCommand(p => ClearRfidOnCurrentDevice(), p => CanClearRfidOnCurrentDevice);
            GroupSelectionCommand = new AsyncRelayCommand<ArmoryDeviceGroupViewModel>(GroupSelected);
            // The two bulk commands have no predicate, so they are always enabled. Each acts on
            // the selected devices across all groups, not just the shown one.
            DeleteSelectedDevicesCommand = new RelayCommand(p => DeleteSelectedDevices());
            PingSelectedDevicesCommand = new RelayCommand(p => PingSelectedDevices());
            DeselectDevicesCommand = new RelayCommand(DeselectDevices);
        }

        /// <summary>
        /// Acts as navigation when nothing is selected, and as a move otherwise. For example, with
        /// two devices selected in group A and group B chosen, both are deselected and passed to
        /// B's Add, and the shown page stays on A because SelectedGroupPage is not set in that
        /// branch.
        /// </summary>
        private Task GroupSelected(ArmoryDeviceGroupViewModel selectedGroup)
        {
            // All() tests every device, selected or not, so navigation also happens when the
            // chosen group already holds every device on the page.
            if (!AllDevices.Any(x => x.IsSelected) || AllDevices.All(x => x.Group == selectedGroup))
            {
                SelectedGroupPage = selectedGroup;
                // An already completed task lets the async command finish at once.
                return Task.FromResult<object>(null);
            }

            LoadingMessage = DisplayResources.Saving;
            // Busy disables the Ready-gated commands until the background move sets Ready again.
            GroupStatus = GroupStatus.Busy;
            return Task.Run(() =>
            {
                var selectedDevices = AllDevices.Where(x => x.IsSelected).ToList();
                // ToList fixes the selected set first, so clearing IsSelected does not change the
                // sequence that the next line walks.
                selectedDevices.ForEach(x => x.IsSelected = false);
                // Devices already in the target group are skipped so none is added twice.
                selectedDevices.Where(x => !selectedGroup.Contains(x)).ForEach(selectedGroup.Add);
                GroupStatus = GroupStatus.Ready;
            });
        }

        /// <summary>
        /// On a background task, the group's devices move into DefaultGroup and the group is
        /// removed on the UI thread. The page then shows DefaultGroup, the group is deleted in the
        /// database, the task service is told when LastUpdated has a value, and a group-delete
        /// event listing the moved devices is published before returning to Ready.
        /// </summary>
        private Task DeleteGroup(ArmoryDeviceGroupViewModel group)
        {
            LoadingMessage = DisplayResources.Saving;
            GroupStatus = GroupStatus.Busy;
            return Task.Run(async () =>
            {
                // Snapshot taken before the devices move, so the published event still lists them.
                var devices = group.Devices.ToList();
                DefaultGroup.Add(devices);
                // Awaited so the group has left Groups before the page switches to DefaultGroup.
                await Groups.RemoveOnUi(group);
                SelectedGroupPage = DefaultGroup;
                ArmoryService.DeleteArmoryDeviceGroup(group.ToArmoryDeviceGroup(), GetFacilityId());
                if (group.LastUpdated.HasValue)
                    ArmoryTaskService.GroupDeleted(group.Id);
                EventHub.Publish(ArmorySynchronizeOccurredEventArgs.CreateForGroupDelete(this, group.Id, devices.Select(x => x.ToArmoryDevice())));

                GroupStatus = GroupStatus.Ready;
            });
        }

        /// <summary>
        /// Clears selection only in the shown group; selections in other groups stay. The finally
        /// block resets _isDeselecting even if a setter throws, so later group notifications are
        /// not suppressed.
        /// </summary>
        private void DeselectDevices(object obj)
        {
            if (SelectedGroupPage == null)
                return;

            try
            {
                _isDeselecting = true;
                foreach (var d in SelectedGroupPage.Devices)
                {
                    d.IsSelected = false;
                }

                OnPropertyChanged(c => c.EditModeEnabled);
                OnPropertyChanged(c => c.SelectedCountDisplay);
            }
            finally
            {
                _isDeselecting = false;
            }
        }

        /// <summary>
        /// Double-checked start. The first test returns quickly without locking, and the second
        /// test under LockObject lets only one caller move Finished to Active. The status broadcast
        /// then runs on the thread pool.
        /// </summary>
        internal void FindDevices()
        {
            if (FindDeviceStatus != FindDeviceStatus.Finished)
                return;

            lock (LockObject)
            {
                if (FindDeviceStatus != FindDeviceStatus.Finished)
                    return;

                FindDeviceStatus = FindDeviceStatus.Active;
            }

            ThreadPool.QueueUserWorkItem(FindDevicesThread);
            // Requery so Find, Synchronize and Add Group disable while the status is Active.
            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Sends a status request with all flags three times, 100 ms apart, blocking this pool
        /// thread. The handlers that react to replies check for Active, so the search window lasts
        /// while sending runs; status then returns to Finished and commands requery.
        /// </summary>
        private void FindDevicesThread(object state)
        {
            new ServerStatusRequest(PelbeNo.IO.Ports.Zigbee.Hail.Enums.StatusRequestFlags.All).SendRepeated(millisecondsBetweenCommand: 100, amount: 3);
            FindDeviceStatus = FindDeviceStatus.Finished;
            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Navigates by publishing a push event carrying a new slave check page built around this
        /// view model.
        /// </summary>
        private void SlaveCheck()
        {
            var model = new SlaveCheckPageViewModel(this);
            EventHub.Publish(new PageNavigationEventArgs(this, model, PelbeNo.Windows.Enums.PageNavigationFunction.Push));
        }

        /// <summary>
        /// Runs on a pool thread. The Ready check and the switch to Sort happen under the Groups
        /// lock, so a second concurrent call sees Sort and returns. Pending edits are saved next,
        /// then the local database is synchronized while Busy, and the status ends at Ready.
        /// </summary>
        private void Synchronize()
        {
            ThreadPool.QueueUserWorkItem(async s =>
            {
                lock (Groups)
                {
                    if (GroupStatus != GroupStatus.Ready)
                        return;

                    GroupStatus = GroupStatus.Sort;
                }

                NotificationService.Success(DisplayResources.SynchronizeStarted);
                // Passes true because GroupStatus is Sort here, which would otherwise fail the
                // Ready check inside.
                CreateTasksAndSaveForAllUpdates(true);
                LoadingMessage = DisplayResources.Loading;
                GroupStatus = GroupStatus.Busy;
                await ArmoryTaskService.SynchronizeLocalDatabase();
                NotificationService.Success(DisplayResources.SynchronizeCompleted);
                GroupStatus = GroupStatus.Ready;
            });
        }

        /// <summary>
        /// Under the Groups lock, every group and device is passed to the task service, which
        /// returns the ones it counts as updated. Everything is then saved as one equipment
        /// transport and the status is restored. If anything was updated or deletions are pending,
        /// a single synchronize event carries all three lists.
        /// </summary>
        private void CreateTasksAndSaveForAllUpdates(bool overrideStatusCheck)
        {
            // Captured before the lock so the caller's status comes back afterwards, for example
            // Sort during Synchronize or Ready on page unload.
            var origStatus = GroupStatus;
            lock (Groups)
            {
                if (GroupStatus != GroupStatus.Ready && !overrideStatusCheck) return;

                GroupStatus = GroupStatus.Saving;
                // ToList snapshots the groups and their devices before conversion, so the task
                // service works on fixed lists.
                var groupsUpdated = new List<ArmoryDeviceGroup>(ArmoryTaskService.GroupsUpdated(Groups.ToList().Select(x => x.ToArmoryDeviceGroup()).ToList(), GetFacilityId()));
                var devicesUpdated = new List<ArmoryDevice>(ArmoryTaskService.DevicesInfoUpdated(Groups.ToList().SelectMany(x => x.Devices.ToList()).Select(x => x.ToArmoryDevice()).ToList(), GetFacilityId(), false));
                // These Selects are deferred, so groups and devices are read when the save
                // enumerates the transport.
                var equipmentTransport = new EquipmentTransport() { EquipmentGroupTransports = Groups.Select(x => new EquipmentGroupTransport() { ArmoryDevices = x.Devices.Select(a => a.ToArmoryDevice()), ArmoryDeviceGroup = x.ToArmoryDeviceGroup() }) };
                ArmoryService.SaveArmoryDeviceGroupsAndDevices(equipmentTransport, GetFacilityId());
                GroupStatus = origStatus;

                if (groupsUpdated.Any() || devicesUpdated.Any() || _pendingDeviceIdsToDelete.Any())
                {
                    // Copy then clear, so ids added later go into the next batch and the list
                    // handed to the event is not changed afterwards.
                    var devicesToDelete = _pendingDeviceIdsToDelete.ToList();
                    _pendingDeviceIdsToDelete.Clear();

                    // Published from a pool thread, so subscribers do not run on this thread while
                    // it holds the Groups lock.
                    ThreadPool.QueueUserWorkItem(s => EventHub.Publish(ArmorySynchronizeOccurredEventArgs.CreateForDevicesAndGroupsToAddOrUpdate(this, groupsUpdated, devicesUpdated, devicesToDelete)));
                }
            }
        }

        /// <summary>
        /// Rebuilds every group view model from the facility's equipment transport under the Groups
        /// lock. The facility's own group sorts first, then the others by name. The first group
        /// whose Id equals the facility id becomes DefaultGroup, and if none exists one is created
        /// and saved. The collection is replaced in one call and the page then shows DefaultGroup.
        /// </summary>
        private void LoadGroups(bool overrideStatusCheck)
        {
            var origStatus = GroupStatus;

            lock (Groups)
            {
                if (GroupStatus != GroupStatus.Ready && !overrideStatusCheck)
                    return;

                GroupStatus = GroupStatus.Loading;
                // Cleared so the loop below picks the first matching group afresh.
                DefaultGroup = null;
                var facilityId = GetFacilityId();
                var deviceGroups = new List<ArmoryDeviceGroupViewModel>();
                var equipment = ArmoryService.GetEquipmentTransport(facilityId);
                // The sort key prefixes 0 for the facility group and 1 for the rest. For example,
                // a facility group "Zulu" and a group "Alpha" become "0Zulu" and "1Alpha", so Zulu
                // sorts first despite its name.
                var orderedEquipmentTransports = equipment.EquipmentGroupTransports.OrderBy(x => x.ArmoryDeviceGroup.Id == facilityId ? $"0{x.ArmoryDeviceGroup.Name}" : $"1{x.ArmoryDeviceGroup.Name}");

                foreach (var t in orderedEquipmentTransports)
                {
                    var devices = t.ArmoryDevices.Select(CreateDeviceFromArmoryDevice);
                    var group = CreateDeviceGroup(t.ArmoryDeviceGroup, devices);
                    deviceGroups.Add(group);
                    if (group.Id == facilityId && DefaultGroup == null)
                        DefaultGroup = group;
                }

                if (DefaultGroup == null)
                {
                    // Covers data with no group carrying the facility id, so DefaultGroup is set
                    // after every load that passes the status check.
                    DefaultGroup = CreateAndSaveDefaultGroup(facilityId);
                    deviceGroups.Add(DefaultGroup);
                }

                Groups.ClearAndAddRange(deviceGroups);

                GroupStatus = origStatus;

                SelectedGroupPage = DefaultGroup;
            }
        }

        /// <summary>
        /// Runs on the UI thread: reloads the groups if Ready, then queues a synchronization. It is
        /// called from the constructor and when another sender's event asks for a full refresh.
        /// </summary>
        private void FullRefresh()
        {
            UiThread.Invoke(() =>
            {
                LoadGroups(false);
                Synchronize();
            });
        }

        /// <summary>
        /// Saves the factory's default group and tells the task service it was created. It
        /// publishes an add event, which this page's own handler skips because the sender is this
        /// instance, and returns an empty group view model.
        /// </summary>
        private ArmoryDeviceGroupViewModel CreateAndSaveDefaultGroup(Guid facilityId)
        {
            var armoryDeviceGroup = ArmoryDeviceGroupFactory.DefaultArmoryDeviceGroup(facilityId);
            ArmoryService.SaveArmoryDeviceGroup(armoryDeviceGroup);
            ArmoryTaskService.GroupCreated(armoryDeviceGroup);
            EventHub.Publish(ArmorySynchronizeOccurredEventArgs.CreateForGroupAddOrUpdate(this, armoryDeviceGroup));
            return CreateDeviceGroup(armoryDeviceGroup);
        }

        /// <summary>
        /// The new group is named after the current count; for example, with 3 groups the name is
        /// the NewGroup resource followed by 4. The view model is added at once under the lock,
        /// while saving, the task record and the event run later on a pool thread.
        /// </summary>
        private void AddGroup()
        {
            lock (Groups)
            {
                if (GroupStatus != GroupStatus.Ready) return;

                var name = $"{DisplayResources.NewGroup} {Groups.Count + 1}";
                var group = ArmoryDeviceGroupFactory.CreateArmoryDeviceGroup(name, GetFacilityId());
                var deviceGroup = CreateDeviceGroup(group);
                Groups.Add(deviceGroup);
                ThreadPool.QueueUserWorkItem(s =>
                {
                    ArmoryService.SaveArmoryDeviceGroup(group);
                    ArmoryTaskService.GroupCreated(group);
                    EventHub.Publish(ArmorySynchronizeOccurredEventArgs.CreateForGroupAddOrUpdate(this, group));
                });
            }
        }

        /// <summary>
        /// The default group can never be deleted, and deletion waits for Ready.
        /// </summary>
        private bool CanDeleteGroup(ArmoryDeviceGroupViewModel group)
        {
            return group != null && group != DefaultGroup && GroupStatus == GroupStatus.Ready;
        }

        /// <summary>
        /// Used for deletions already made by another sender. Devices move to DefaultGroup and the
        /// group leaves Groups, but nothing is saved or published. Null and the default group are
        /// ignored.
        /// </summary>
        private void DeleteGroupWithoutDatabaseUpdate(ArmoryDeviceGroupViewModel group)
        {
            if (group == null || group == DefaultGroup)
                return;

            var list = group.Devices.ToList();
            DefaultGroup.Add(list);
            if (SelectedGroupPage == group)
                SelectedGroupPage = DefaultGroup;
            Groups.RemoveOnUi(group);
        }

        private bool CanDeleteDevice(ArmoryDeviceViewModel device)
        {
            return device != null && GroupStatus == GroupStatus.Ready;
        }

        /// <summary>
        /// Removes the device from its group on the UI thread. With updateDatabase false that is
        /// all, which is how remote deletes are applied. With true, the device is also deselected,
        /// deleted from the database, queued for the next synchronize event, and reported to the
        /// task service when it has a BarracksId. A null device or one without a group does
        /// nothing.
        /// </summary>
        private void DeleteDevice(ArmoryDeviceViewModel device, bool updateDatabase)
        {
            lock (Groups)
            {
                var group = device?.Group;
                if (group == null)
                    return;

                group.Devices.RemoveOnUi(device);
                if (!updateDatabase) return;

                device.IsSelected = false;
                ArmoryService.DeleteArmoryDevice(device.ToArmoryDevice());
                _pendingDeviceIdsToDelete.Add(device.Id);
                if (device.BarracksId.HasValue)
                    ArmoryTaskService.DeviceDeleted(device.BarracksId.Value);
            }
        }

        /// <summary>
        /// Allows one edit at a time, and only for types that IsHostDevice accepts.
        /// </summary>
        private bool CanStartRfidEdit(ArmoryDeviceViewModel device)
        {
            return device != null && DeviceToAssignRfid == null && Extensions.DeviceTypeExtensions.IsHostDevice(device.DeviceType);
        }

        /// <summary>
        /// Repeats the predicate before starting, clears any old status, marks the device, and
        /// begins listening for tags.
        /// </summary>
        private void StartRfidEdit(ArmoryDeviceViewModel device)
        {
            if (device == null || !CanStartRfidEdit(device))
                return;

            RfidEditStatus = null;
            DeviceToAssignRfid = device;
            StartRfidCommunicators();
        }

        /// <summary>
        /// Stops listening and ends the edit; any address already applied stays on the device.
        /// </summary>
        private void CancelRfidEdit()
        {
            DeviceToAssignRfid = null;
            StopRfidCommunicators();
        }

        /// <summary>
        /// Re-raises CanClearRfidOnCurrentDevice itself because the DeviceToAssignRfid setter,
        /// which normally raises it, is not involved when only the device's address changes.
        /// </summary>
        private void ClearRfidOnCurrentDevice()
        {
            if (!CanClearRfidOnCurrentDevice)
                return;

            RfidEditStatus = null;
            DeviceToAssignRfid.RfidAddress = null;
            OnPropertyChanged(c => c.CanClearRfidOnCurrentDevice);
        }

        /// <summary>
        /// Writes a matched device back. The task service is told of the update, and the device is
        /// saved, with the returned id stored on the converted record rather than the view model.
        /// An add-or-update event is then published.
        /// </summary>
        private void Save(ArmoryDeviceViewModel deviceViewModel)
        {
            var device = deviceViewModel.ToArmoryDevice();
            ArmoryTaskService.DeviceInfoUpdated(device, false);
            device.Id = ArmoryService.SaveArmoryDevice(device);
            EventHub.Publish(ArmorySynchronizeOccurredEventArgs.CreateForDeviceAddOrUpdate(this, device));
        }

        private ArmoryDeviceViewModel FindArmoryDeviceByZigbeeAddress(ISerialMessage message)
        {
            return FindArmoryDeviceByZigbeeAddress(message.SourceAddress);
        }

        /// <summary>
        /// Null, empty or whitespace addresses return null, so devices without an address never
        /// match one another.
        /// </summary>
        private ArmoryDeviceViewModel FindArmoryDeviceByZigbeeAddress(string zigbeeAddress)
        {
            if (string.IsNullOrWhiteSpace(zigbeeAddress))
                return null;

            return AllDevices.FirstOrDefault(d => d.ZigbeeAddress == zigbeeAddress);
        }

        /// <summary>
        /// Same rule as the Zigbee lookup: a blank MAC address never matches.
        /// </summary>
        private ArmoryDeviceViewModel FindArmoryDeviceByMacAddress(string macAddress)
        {
            if (string.IsNullOrWhiteSpace(macAddress))
                return null;

            return AllDevices.FirstOrDefault(d => d.MacAddress == macAddress);
        }

        /// <summary>
        /// A single shared identity is enough: BarracksId, Zigbee, infrared, RS-485 or MAC address.
        /// Each test needs the existing device's value to be set, so two blank addresses never
        /// match. For example, a device known only by MAC matches a found device with that MAC even
        /// when their Zigbee addresses differ.
        /// </summary>
        private ArmoryDeviceViewModel FindArmoryDevice(ArmoryDevice device)
        {
            return AllDevices.FirstOrDefault(d => (d.BarracksId.HasValue && d.BarracksId == device.BarracksId) ||
                                                  (!string.IsNullOrEmpty(d.ZigbeeAddress) && d.ZigbeeAddress == device.ZigbeeAddress) ||
                                                  (!string.IsNullOrEmpty(d.InfraredAddress) && d.InfraredAddress == device.InfraredAddress) ||
                                                  (!string.IsNullOrEmpty(d.Rs485Address) && d.Rs485Address == device.Rs485Address) ||
                                                  (!string.IsNullOrEmpty(d.MacAddress) && d.MacAddress == device.MacAddress));
        }

        /// <summary>
        /// Each builder receives the delete and RFID-edit commands for the device view model to
        /// bind. Devices found on hardware also get the current facility id.
        /// </summary>
        private ArmoryDeviceViewModel CreateDeviceFromZigbee(string zigbeeAddress, DeviceType deviceType)
        {
            return new ArmoryDeviceViewModel.Builder(DeleteDeviceCommand, StartRfidEditCommand)
                .SetFacilityId(GetFacilityId())
                .SetDeviceType(deviceType)
                .SetZigbeeAddress(zigbeeAddress)
                .Build();
        }

        private ArmoryDeviceViewModel CreateDeviceFromMacAddress(string macAddress, DeviceType deviceType)
        {
            return new ArmoryDeviceViewModel.Builder(DeleteDeviceCommand, StartRfidEditCommand)
                .SetFacilityId(GetFacilityId())
                .SetDeviceType(deviceType)
                .SetMacAddress(macAddress)
                .Build();
        }

        private ArmoryDeviceViewModel CreateDeviceFromUsb(IUsbArmoryDevice usbArmoryDevice)
        {
            return new ArmoryDeviceViewModel.Builder(DeleteDeviceCommand, StartRfidEditCommand)
                .SetFacilityId(GetFacilityId())
                .SetUsbArmoryDevice(usbArmoryDevice)
                .Build();
        }

        private ArmoryDeviceViewModel CreateDeviceFromRfidHallway(RfidHallwayFoundEventArgs rfidHallwayFoundEventArgs)
        {
            return new ArmoryDeviceViewModel.Builder(DeleteDeviceCommand, StartRfidEditCommand)
                .SetFacilityId(GetFacilityId())
                .SetRfidHallwayFoundEventArgs(rfidHallwayFoundEventArgs)
                .Build();
        }

        private ArmoryDeviceViewModel CreateDeviceFromEmvReader(EmvReaderFoundEventArgs args)
        {
            return new ArmoryDeviceViewModel.Builder(DeleteDeviceCommand, StartRfidEditCommand)
                .SetFacilityId(GetFacilityId())
                .SetEmvReaderFoundEventArgs(args)
                .Build();
        }

        private ArmoryDeviceViewModel CreateDeviceFromPrinter(PrinterFoundEventArgs args)
        {
            return new ArmoryDeviceViewModel.Builder(DeleteDeviceCommand, StartRfidEditCommand)
                .SetFacilityId(GetFacilityId())
                .SetPrinterFoundEventArgs(args)
                .Build();
        }

        /// <summary>
        /// Used for stored or remotely published records, so the facility id comes from the record
        /// and is not set here.
        /// </summary>
        private ArmoryDeviceViewModel CreateDeviceFromArmoryDevice(ArmoryDevice armoryDevice)
        {
            return new ArmoryDeviceViewModel.Builder(DeleteDeviceCommand, StartRfidEditCommand)
                .SetArmoryDevice(armoryDevice)
                .Build();
        }

        /// <summary>
        /// Built from a target view model, so the facility id is not set here either.
        /// </summary>
        private ArmoryDeviceViewModel CreateDeviceFromTarget(TargetViewModel targetViewModel)
        {
            return new ArmoryDeviceViewModel.Builder(DeleteDeviceCommand, StartRfidEditCommand)
                .SetTargetViewModel(targetViewModel)
                .Build();
        }

        /// <summary>
        /// Every group view model gets the delete and selection commands, and is watched for
        /// HasSelectedDevice changes that refresh the selection summaries.
        /// </summary>
        private ArmoryDeviceGroupViewModel CreateDeviceGroup(ArmoryDeviceGroup group, IEnumerable<ArmoryDeviceViewModel> devices = null)
        {
            var model = new ArmoryDeviceGroupViewModel(group, devices, DeleteGroupCommand, GroupSelectionCommand);
                model.PropertyChanged += ArmoryDeviceGroupPropertyChanged;

            return model;
        }

        /// <summary>
        /// On the UI thread, the device is dropped if any identity already matches. Otherwise an
        /// unnamed device is named, its group is set, and it is saved with the returned id copied
        /// to both the record and the view model before being added to the group. On a pool thread
        /// it is then marked synced and announced. For example, with 5 devices present an unnamed
        /// one is named with the format filled by 6.
        /// </summary>
        private void AddDevice(ArmoryDeviceGroupViewModel group, ArmoryDeviceViewModel device)
        {
            if (group == null || device == null)
                return;

            UiThread.Invoke(() =>
            {
                var armoryDevice = device.ToArmoryDevice();
                var match = FindArmoryDevice(armoryDevice);
                if (match != null)
                    return;

                if (string.IsNullOrEmpty(device.DeviceName))
                    armoryDevice.DeviceName = device.DeviceName = string.Format(DisplayResources.DefaultArmoryDeviceName, AllDevices.Count() + 1);

                armoryDevice.ArmoryDeviceGroupId = group.Id;
                // The id must be set before the pool-thread work and the event, which identify the
                // device by it.
                armoryDevice.Id = device.Id = ArmoryService.SaveArmoryDevice(armoryDevice);

                group.Add(device);

                ThreadPool.QueueUserWorkItem(s =>
                {
                    ArmoryTaskService.DeviceSynced(armoryDevice.Id, GetFacilityId());
                    EventHub.Publish(ArmorySynchronizeOccurredEventArgs.CreateForDeviceAddOrUpdate(this, armoryDevice));
                });
            });
        }

        /// <summary>
        /// Ignored unless the event carries valid identity addresses. A new device goes into
        /// DefaultGroup; a known one takes the event's data and is saved.
        /// </summary>
        private void AddDeviceFromCcmConnected(UsbCcmConnectedEventArgs device, ArmoryDeviceViewModel deviceViewModel)
        {
            if (!ArmoryDeviceIdentity.HasValidIdentityAddresses(device)) return;

            UiThread.Invoke(() =>
            {
                var match = FindArmoryDevice(deviceViewModel.ToArmoryDevice());
                if (match == null)
                {
                    AddDevice(DefaultGroup, deviceViewModel);
                }
                else
                {
                    match.CopyFrom(device);
                    Save(match);
                }
            });
        }

        /// <summary>
        /// Same flow as the CCM path: the address check, then add to DefaultGroup or copy onto the
        /// match and save.
        /// </summary>
        private void AddDeviceFromUsb(IUsbArmoryDevice device, ArmoryDeviceViewModel deviceViewModel)
        {
            if (!ArmoryDeviceIdentity.HasValidIdentityAddresses(device)) return;
            UiThread.Invoke(() =>
            {
                var match = FindArmoryDevice(deviceViewModel.ToArmoryDevice());
                if (match == null)
                {
                    AddDevice(DefaultGroup, deviceViewModel);
                }
                else
                {
                    match.CopyFrom(device);
                    Save(match);
                }
            });
        }

        /// <summary>
        /// No address check on this path; any found hallway reader is either added or merged into
        /// its match.
        /// </summary>
        private void AddDeviceFromRfidHallway(RfidHallwayFoundEventArgs rfidHallwayFoundEventArgs, ArmoryDeviceViewModel deviceViewModel)
        {
            UiThread.Invoke(() =>
            {
                var match = FindArmoryDevice(deviceViewModel.ToArmoryDevice());
                if (match == null)
                {
                    AddDevice(DefaultGroup, deviceViewModel);
                }
                else
                {
                    match.CopyFrom(rfidHallwayFoundEventArgs);
                    Save(match);
                }
            });
        }

        /// <summary>
        /// Same add-or-merge flow for EMV readers, also without an address check.
        /// </summary>
        private void AddDeviceFromEmvReader(EmvReaderFoundEventArgs args, ArmoryDeviceViewModel deviceViewModel)
        {
            UiThread.Invoke(() =>
            {
                var match = FindArmoryDevice(deviceViewModel.ToArmoryDevice());
                if (match == null)
                {
                    AddDevice(DefaultGroup, deviceViewModel);
                }
                else
                {
                    match.CopyFrom(args);
                    Save(match);
                }
            });
        }

        /// <summary>
        /// Assigns a scanned tag to the device being edited unless another device already holds it.
        /// Rescanning the tag the device already has changes nothing and leaves the status as it
        /// was. On a conflict the status shows GetLast(4) of the tag and the other device's name,
        /// and the address is not changed.
        /// </summary>
        private void ApplyRfidRead(string rfidAddress)
        {
            if (string.IsNullOrEmpty(rfidAddress) || DeviceToAssignRfid == null)
                return;

            var existingDevice = AllDevices.FirstOrDefault(x => x.RfidAddress == rfidAddress);
            if (existingDevice != null)
            {
                if (!Equals(existingDevice, DeviceToAssignRfid))
                    RfidEditStatus = "'...{0}' already assigned to '{1}'".FormatWith(rfidAddress.GetLast(4), existingDevice.DeviceName);
            }
            else
            {
                RfidEditStatus = DisplayResources.Updated;
                DeviceToAssignRfid.RfidAddress = rfidAddress;
                OnPropertyChanged(c => c.CanClearRfidOnCurrentDevice);
            }
        }

        /// <summary>
        /// Runs each selected device's own PingCommand and leaves the selection as it is.
        /// </summary>
        private void PingSelectedDevices()
        {
            AllDevices.Where(x => x.IsSelected).ForEach(x => x.PingCommand.Execute(null));
        }

        /// <summary>
        /// ToList first, because each delete removes its device from a group while the selection is
        /// being walked. Each device is passed to its own DeleteCommand as the parameter.
        /// </summary>
        private void DeleteSelectedDevices()
        {
            AllDevices.Where(x => x.IsSelected).ToList().ForEach(x => x.DeleteCommand.Execute(x));
        }

        /// <summary>
        /// When EventHub is null nothing is subscribed, and the page then gets no hardware or
        /// synchronize updates.
        /// </summary>
        private void SubscribeToEvents()
        {
            if (EventHub != null)
            {
                EventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
                EventHub.Subscribe<ClientStatusResponse>(OnClientStatusResponse);
                EventHub.Subscribe<ClientSyncRequest>(OnClientDeviceSyncRequest);
                EventHub.Subscribe<UsbCcmConnectedEventArgs>(OnUsbCcmConnectedEventArgs);
                EventHub.Subscribe<EthernetCcmFoundEventArgs>(OnEthernetCcmFoundChanged);
                EventHub.Subscribe<RfidHallwayFoundEventArgs>(OnRfidHallwayFoundChanged);
                EventHub.Subscribe<ArmoryDeleteRequestEventArgs>(OnArmoryDeleteRequestEventArgs);
                EventHub.Subscribe<ArmoryFindDevicesRequestEventArgs>(OnArmoryFindDevicesRequestEventArgs);
                EventHub.Subscribe<ArmoryDeviceStatusRetrievedEventArgs>(OnArmoryDeviceStatusRetrievedEventArgs);
                EventHub.Subscribe<ArmoryDeviceChangedEventArgs>(OnArmoryDeviceChangedEventArgs);
                EventHub.Subscribe<ClientDiscoveryHit>(OnClientDiscoveryHit);
                EventHub.Subscribe<ArmoryDeviceUpdateLocalIdEventArgs>(OnArmoryDeviceUpdateLocalIdEventArgs);
                EventHub.Subscribe<AutoSyncChangedEventArgs>(OnAutoSyncChanged);
                EventHub.Subscribe<ClientHostSyncedStatusResponse>(OnClientHostSynced);
                EventHub.Subscribe<EmvReaderFoundEventArgs>(OnEmvReaderFoundChanged);
            }
        }

        /// <summary>
        /// Acts only during an active find. An unknown sender is created from its Zigbee address
        /// and type and added to DefaultGroup, and the device is then told to force sync. The
        /// status is tested again because the find can finish on another thread while AddDevice
        /// runs.
        /// </summary>
        private void OnClientHostSynced(ClientHostSyncedStatusResponse obj)
        {
            if (FindDeviceStatus != FindDeviceStatus.Active) return;

            var match = FindArmoryDeviceByZigbeeAddress(obj);
            if (match == null)
            {
                match = CreateDeviceFromZigbee(obj.SourceAddress, obj.SenderDeviceType);
                AddDevice(DefaultGroup, match);
            }

            if (FindDeviceStatus == FindDeviceStatus.Active)
                match.SendForceSync();
        }

        private void OnAutoSyncChanged(AutoSyncChangedEventArgs obj)
        {
            _autoSync = obj.IsEnabled;
        }

        /// <summary>
        /// Keyed by RS-485 address. An unknown hit becomes a new device in DefaultGroup, and the
        /// builder receives the current number of dart targets.
        /// </summary>
        private void OnClientDiscoveryHit(ClientDiscoveryHit obj)
        {
            var match = AllDevices.FirstOrDefault(x => x.Rs485Address == obj.SourceAddress);
            if (match != null)
                return;

            var count = AllDevices.Count(x => DeviceType.DartTarget == x.DeviceType);
            match = new ArmoryDeviceViewModel.Builder(DeleteDeviceCommand, StartRfidEditCommand)
                .SetFacilityId(GetFacilityId())
                .SetClientDiscoveryHit(obj, count)
                .Build();
            AddDevice(DefaultGroup, match);
        }

        /// <summary>
        /// Acts only when the event's sender is an ArmoryDevice whose Id is on the page. The two
        /// local ids are copied onto the view model, and the sender record is saved as received.
        /// </summary>
        private void OnArmoryDeviceUpdateLocalIdEventArgs(ArmoryDeviceUpdateLocalIdEventArgs obj)
        {
            if (!(obj.Sender is ArmoryDevice dbArmoryDevice))
                return;

            var match = AllDevices.FirstOrDefault(x => x.Id == dbArmoryDevice.Id);
            if (match == null)
                return;

            match.SetLocalId = dbArmoryDevice.SetLocalId;
            match.BarracksLocalId = dbArmoryDevice.BarracksLocalId;
            ArmoryService.SaveArmoryDevice(dbArmoryDevice);
        }

        /// <summary>
        /// The event applies itself to a snapshot array of groups and returns the changed device,
        /// or null when nothing applied. The result is recorded, saved and republished under the
        /// event's own sender rather than this page.
        /// </summary>
        private void OnArmoryDeviceChangedEventArgs(ArmoryDeviceChangedEventArgs obj)
        {
            UiThread.Invoke(() =>
            {
                var device = obj.Apply(Groups.ToArray());
                if (device == null)
                    return;

                var dbArmoryDevice = device.ToArmoryDevice();
                ArmoryTaskService.DeviceInfoUpdated(dbArmoryDevice, false);
                dbArmoryDevice.Id = ArmoryService.SaveArmoryDevice(dbArmoryDevice);
                EventHub.Publish(ArmorySynchronizeOccurredEventArgs.CreateForDeviceAddOrUpdate(obj.Sender, dbArmoryDevice));
            });
        }

        /// <summary>
        /// Changes arrive on the UI thread and are applied in order: groups first, so moved devices
        /// can find their target, then devices, then deletions.
        /// </summary>
        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs args)
        {
            if (args.Sender == this) return; // Ignore from our sender.
            UiThread.Invoke(() =>
            {
                if (args.FullRefreshNeeded)
                {
                    // We don't have enough information to know what is sync'ed so just do a full refresh (complete synchronize).
                    FullRefresh();
                }
                else
                {
                    // Lock this section for the AllDevices property so we get a consistent list based upon the Groups.
                    lock (Groups)
                    {
                        // First go through the groups we need to add/update.
                        foreach (var group in args.GroupsToAddOrUpdate)
                        {
                            // Check if we already have this group.
                            var deviceGroup = Groups.FirstOrDefault(x => x.Id == group.Id);

                            // If we don't already have this group then add it.
                            if (deviceGroup == null)
                                Groups.Add(CreateDeviceGroup(group));
                            else // Otherwise just update the properties with the new ones.
                                deviceGroup.CopyFrom(group);
                        }

                        // Go through devices we need to add/update.
                        foreach (var device in args.DevicesToAddOrUpdate)
                        {
                            // Check if we already have this device.
                            var match = AllDevices.FirstOrDefault(x => x.Id == device.Id);

                            // If found then check for any updates we need to do.
                            if (match == null) // Otherwise we need to create it and add it to the correct group.
                            {
                                // Verify the group for this device.
                                var group = Groups.FirstOrDefault(x => x.Id == device.ArmoryDeviceGroupId) ?? DefaultGroup;
                                // An unknown device goes to its stated group, or to DefaultGroup
                                // when that group is not on the page.
                                match = CreateDeviceFromArmoryDevice(device);
                                group.Add(match);
                            }
                            else
                            {
                                // First just copy the new properties over.
                                match.CopyFrom(device);

                                // Then we need to see if armory changed groups.
                                var group = Groups.FirstOrDefault(x => x.Id == device.ArmoryDeviceGroupId);
                                // An existing device whose group is not on the page stops
                                // processing with an exception instead of falling back to
                                // DefaultGroup, so later devices and the deletions in this event
                                // are not applied.
                                if (group == null)
                                    throw new CombatDesktopException("GROUP IS MISSING");

                                // If the group is the same as before, move on.
                                if (group.Contains(match))
                                    continue;

                                // If not then remove it from all groups and add the device to the correct group.
                                Groups.ForEach(x => x.Remove(match));
                                group.Add(match);
                            }
                        }

                        // Delete devices that should be deleted.
                        args.DevicesToDelete.SelectIfNotNull(deviceId => AllDevices.FirstOrDefault(x => (x.BarracksId.HasValue && x.BarracksId.Value == deviceId) || x.Id == deviceId)).ForEach(x => DeleteDevice(x, false));

                        // Delete groups that should be deleted (which shouldn't really be any but just in case).
                        args.GroupsToDelete.SelectIfNotNull(groupId => Groups.FirstOrDefault(x => x.Id == groupId)).ForEach(DeleteGroupWithoutDatabaseUpdate);
                    }
                }
            });
        }

        /// <summary>
        /// Ignored unless GroupStatus is Ready and the message names a device type. An unknown
        /// sender is created from its Zigbee address and added to DefaultGroup.
        /// </summary>
        private void OnClientStatusResponse(ClientStatusResponse message)
        {
            if (GroupStatus != GroupStatus.Ready || message.DeviceType == DeviceType.None)
                return;

            var match = FindArmoryDeviceByZigbeeAddress(message);
            if (match == null)
            {
                match = CreateDeviceFromZigbee(((ZigbeeMessage)message).SourceAddress, message.DeviceType);
                AddDevice(DefaultGroup, match);
            }

            // This is weird, but if the client is sending us a status response where they are not synced then we should 
            // send a force sync so we can speed up the sync process after clicking find devices rather than waiting
            // til the next loop on the master encounters that device.
            if (!message.IsSynced && FindDeviceStatus == FindDeviceStatus.Active)
                match.SendForceSync();
        }

        /// <summary>
        /// Registers or updates the requesting device. An unknown sender is added, and a known
        /// sender reporting a different type has the new type saved and its id refreshed. When auto
        /// sync is on, the device is accepted and a notification lets the user jump to it.
        /// </summary>
        private void OnClientDeviceSyncRequest(BaseDeviceZigbeeHailMessage baseDeviceZigbeeHailMessage)
        {
            var device = FindArmoryDeviceByZigbeeAddress(baseDeviceZigbeeHailMessage);
            if (device == null)
            {
                device = CreateDeviceFromZigbee(baseDeviceZigbeeHailMessage.SourceAddress, baseDeviceZigbeeHailMessage.DeviceType);
                AddDevice(DefaultGroup, device);
            }
            else if (baseDeviceZigbeeHailMessage.DeviceType != device.DeviceType)
            {
                device.DeviceType = baseDeviceZigbeeHailMessage.DeviceType;
                device.Id = ArmoryService.SaveArmoryDevice(device.ToArmoryDevice());
            }

            // With auto sync off the device stays registered but is neither accepted nor
            // announced.
            if (!_autoSync) return;

            device.SendAcceptClient();

            var displayText = string.Format(DisplayResources.DeviceSyncedFormat, device.DeviceName, device.DeviceType.ToName());
            NotificationService.Add(displayText, () => OpenAction(device));
        }

        /// <summary>
        /// Shows the device's group, selects the device, and asks the page to refresh.
        /// </summary>
        private void OpenAction(ArmoryDeviceViewModel armoryDeviceViewModel)
        {
            SelectedGroupPage = armoryDeviceViewModel.Group;
            armoryDeviceViewModel.IsSelected = true;
            EventHub.Publish(new PageNavigationEventArgs(this, this, PelbeNo.Windows.Enums.PageNavigationFunction.Refresh));
        }

        /// <summary>
        /// The type is set after applying the event data, so CCM devices always end up as Ccm.
        /// </summary>
        private void OnUsbCcmConnectedEventArgs(UsbCcmConnectedEventArgs args)
        {
            var deviceViewModel = new ArmoryDeviceViewModel.Builder(DeleteDeviceCommand, StartRfidEditCommand)
                .SetFacilityId(GetFacilityId())
                .SetUsbCcmConnectedEventArgs(args)
                .SetDeviceType(DeviceType.Ccm)
                .Build();
            AddDeviceFromCcmConnected(args, deviceViewModel);
        }

        /// <summary>
        /// A known device is neither changed nor saved; its current state is only republished.
        /// Otherwise AddDeviceFromUsb adds it after checking addresses and looking for a match
        /// again on the UI thread.
        /// </summary>
        private void OnEthernetCcmFoundChanged(EthernetCcmFoundEventArgs args)
        {
            var deviceViewModel = CreateDeviceFromUsb(args);
            var match = FindArmoryDevice(deviceViewModel.ToArmoryDevice());
            if (match != null)
            {
                EventHub.Publish(ArmorySynchronizeOccurredEventArgs.CreateForDeviceAddOrUpdate(this, match.ToArmoryDevice()));
            }
            else
                AddDeviceFromUsb(args, deviceViewModel);
        }

        private void OnRfidHallwayFoundChanged(RfidHallwayFoundEventArgs args)
        {
            var deviceViewModel = CreateDeviceFromRfidHallway(args);
            AddDeviceFromRfidHallway(args, deviceViewModel);
        }

        private void OnEmvReaderFoundChanged(EmvReaderFoundEventArgs args)
        {
            var deviceViewModel = CreateDeviceFromEmvReader(args);
            AddDeviceFromEmvReader(args, deviceViewModel);
        }

        /// <summary>
        /// A null match makes DeleteDevice return without effect.
        /// </summary>
        private void OnArmoryDeleteRequestEventArgs(ArmoryDeleteRequestEventArgs args)
        {
            var match = AllDevices.FirstOrDefault(x => x.Id == args.ArmoryId);
            DeleteDevice(match, true);
        }

        /// <summary>
        /// Applies the same gate as the Find button before starting.
        /// </summary>
        private void OnArmoryFindDevicesRequestEventArgs(ArmoryFindDevicesRequestEventArgs obj)
        {
            if (CanFindDevices) FindDevices();
        }

        private void OnArmoryDeviceStatusRetrievedEventArgs(ArmoryDeviceStatusRetrievedEventArgs args)
        {
            var deviceViewModel = CreateDeviceFromUsb(args.UsbArmoryDevice);
            AddDeviceFromUsb(args.UsbArmoryDevice, deviceViewModel);
        }

        /// <summary>
        /// Attached only between StartRfidEdit and CancelRfidEdit.
        /// </summary>
        private void OnRfidRead(object sender, TagReadEventArgs e)
        {
            ApplyRfidRead(e.Tag);
        }

        /// <summary>
        /// Only HasSelectedDevice changes matter here, and they are ignored while DeselectDevices
        /// is running.
        /// </summary>
        private void ArmoryDeviceGroupPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_isDeselecting)
                return;

            if (e.PropertyName == GetPropertyName<ArmoryDeviceGroupViewModel>(c => c.HasSelectedDevice))
            {
                OnPropertyChanged(c => c.EditModeEnabled);
                OnPropertyChanged(c => c.SelectedCountDisplay);
            }
        }
        #endregion // Private Methods

        #region Private Methods
        /// <summary>
        /// Subscribes before starting, so a tag read straight after start is not lost.
        /// </summary>
        private void StartRfidCommunicators()
        {
            RfidMonitor.Instance.TagRead += OnRfidRead;
            RfidMonitor.Instance.StartListening();
        }

        /// <summary>
        /// Unsubscribes before stopping, so no late tag is applied after the edit ends.
        /// </summary>
        private void StopRfidCommunicators()
        {
            RfidMonitor.Instance.TagRead -= OnRfidRead;
            RfidMonitor.Instance.StopListening();
        }
        #endregion // Private Methods
    }
}
