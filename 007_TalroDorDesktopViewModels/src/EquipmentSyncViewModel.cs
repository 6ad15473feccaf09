/*
 * Binds a player reservation to a piece of host equipment in one of two ways: the operator picks a
 * device while a manual sync is open, or an RFID tag is read at an entry reader after a card
 * swipe. A card swipe from the event hub finds the matching reservation and then either opens
 * manual sync or wakes a background loop that listens on the entry readers for up to fifteen
 * seconds. Tag reads in that window are batched for half a second, and the tag seen most often
 * picks the device. SyncHostDevice then records the pairing and raises SyncDataModified with the
 * previous host address. SyncingReservation is the shared state that every path checks, and it is
 * cleared once a device is bound, a manual sync ends or a listening window lapses.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using System.Windows.Media;
using TalroDor.Common.EventArguments;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Web.Data.Client;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.RFID;
using PelbeNo.IO.Ports.RFID.EventArguments;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Hid.Messages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Common.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    public class EquipmentSyncViewModel : BaseViewModel<EquipmentSyncViewModel>
    {
        /// <summary>
        /// Ends the current RFID listening window early. It is set by a new card swipe during a
        /// window, by a manual sync starting, or by the gather timer after it binds a device.
        /// </summary>
        private readonly AutoResetEvent _rfidSyncTimeout = new AutoResetEvent(false);
        /// <summary>
        /// Wakes the background RFID loop for exactly one listening window per Set. Dispose also
        /// sets it, so a loop blocked in WaitOne returns.
        /// </summary>
        private readonly AutoResetEvent _startRfidSyncEvent = new AutoResetEvent(false);
        /// <summary>
        /// Holds the tag reads for one listening window. It is cleared when each window opens and
        /// grouped by tag when the gather timer fires.
        /// </summary>
        private readonly ConcurrentBag<TagReadEventArgs> _tagEvents = new ConcurrentBag<TagReadEventArgs>();
        private readonly GroupFilter _allGroupFilter = new GroupFilter(DisplayResources.All, true);
        /// <summary>
        /// Half-second batching timer started by the first accepted tag read. Reads that arrive
        /// while it runs join the same batch rather than restarting it.
        /// </summary>
        private readonly System.Timers.Timer _gatherTagsTimer;
        /// <summary>
        /// Called afresh on every lookup, so device-in-use checks and swipe matching see the
        /// owner's current reservations rather than a snapshot.
        /// </summary>
        private readonly Func<IEnumerable<IReservation>> _getAllReservations;
        private readonly Func<Task<IEnumerable<ReservationDeviceViewModel>>> _getAllArmoryDevices;
        /// <summary>
        /// Listening window in milliseconds: the RFID loop waits up to 15 seconds for a usable tag
        /// after a swipe.
        /// </summary>
        private const int SyncTimeOut = 15000;

        public event EventHandler<SyncDataModifiedEventArgs> SyncDataModified;

        /// <summary>
        /// Resolves the event hub, armory service and communicator collection service from the
        /// container and passes them on.
        /// </summary>
        public EquipmentSyncViewModel(Func<IEnumerable<IReservation>> getAllReservations, Func<Task<IEnumerable<ReservationDeviceViewModel>>> getAllArmoryDevices)
            : this(getAllReservations, getAllArmoryDevices, Container.GetObject<IEventHub>(), Container.GetObject<IArmoryService>(), Container.GetObject<IFentetroCommunicatorCollectionService>())
        {
        }

        /// <summary>
        /// Both services are resolved from the container as fields, so each constructor gets them.
        /// </summary>
        private TalroDor.Web.Data.Client.IWebApiService _webApiService = Container.GetObject<TalroDor.Web.Data.Client.IWebApiService>();
        private TalroDor.Data.Services.ISystemInformationService _systemInformationService = Container.GetObject<TalroDor.Data.Services.ISystemInformationService>();

        /// <summary>
        /// If eventHub is null, no card swipes are received, and only the operator-driven manual
        /// and team paths can start a sync.
        /// </summary>
        public EquipmentSyncViewModel(Func<IEnumerable<IReservation>> getAllReservations,
            Func<Task<IEnumerable<ReservationDeviceViewModel>>> getAllArmoryDevices, IEventHub eventHub, 
            IArmoryService armoryService, IFentetroCommunicatorCollectionService fentetroCommunicatorCollectionService)
        {
            _getAllReservations = getAllReservations;
            _getAllArmoryDevices = getAllArmoryDevices;

            ArmoryService = armoryService;
            EventHub = eventHub;
            FentetroCommunicatorCollectionService = fentetroCommunicatorCollectionService;

            AllHostDevices = new ConcurrentObservableCollection<ReservationDeviceViewModel>();
            // Every host device type starts unselected. LoadHostDevices later reselects the one
            // remembered in system information.
            DeviceTypeFilters =
                new ObservableCollection<SelectableItem<DeviceType>>(PelbeNo.Common.Extensions.DeviceTypeExtensions.AllHostDeviceTypes
                    .Select(x => new SelectableItem<DeviceType>(x, false)).ToList());
            GroupFilters = new ObservableCollection<GroupFilter>();
            SelectedGroupFilter = _allGroupFilter;
            CcmConnected = SerialCommandCenterModuleManager.Instance.HasConnectedCcms;
            // Keeps CcmConnected following the manager's updates after the initial value read just
            // above.
            SerialCommandCenterModuleManager.Instance.CommunicatorsUpdated +=
                (sender, args) => CcmConnected = args.HasConnectedCcms;
            _gatherTagsTimer = new System.Timers.Timer(500);
            _gatherTagsTimer.Elapsed += (o, e) => GatherTagsTimerCompleted();

            // Manual sync can start only once a swipe has already selected a reservation. The
            // per-reservation variant needs an IReservation parameter and syncing enabled.
            StartManualSyncCommand = new RelayCommand(p => StartManualSync(), p => SyncingReservation != null);
            StartManualSyncForDeviceCommand = new RelayCommand(p => StartManualSync((IReservation)p),
                p => p is IReservation && SyncingEnabled);
            CancelManualSyncCommand = new RelayCommand(p => CancelManualSync());
            SyncHostDeviceCommand = new RelayCommand(p => SyncHostDevice((ReservationDeviceViewModel)p));
            ClearDeviceSyncCommand = new RelayCommand(p => ClearSync(p as IReservation));
            ClearAssignedDevicesCommand = new RelayCommand((p) => ClearAssignedDevices(p as EquipmentAssignmentTeamViewModel));
            SelectDeviceTypeFilterCommand = new RelayCommand<SelectableItem<DeviceType>>(SelectDeviceTypeFilter,CanSelectDeviceTypeFilter);
            StartAssignTeamDevicesCommand = new RelayCommand((p) => StartAssignTeamDeviceSync((EquipmentAssignmentTeamViewModel)p));
            ToggleEquipmentDisableCommand = new RelayCommand((p) => ToggleEquipmentDisable((ReservationDeviceViewModel)p));

            if (EventHub != null)
            {
                EventHub.Subscribe<CardSwipeMessage>(OnCardSwipeMessage);
            }

            // The loop lives as long as the object and blocks on _startRfidSyncEvent between
            // windows, so starting it here costs nothing until a swipe arrives.
            ThreadPool.QueueUserWorkItem(s => RfidSyncingThread());
        }

        public void LoadInformationDevicesAndStartSyncing()
        {
            // LoadHostDevices returns at its first await, so syncing can begin while the device
            // list is still being filled.
            LoadHostDevices();
            StartSyncing();
        }

        protected IEventHub EventHub { get; set; }
        protected IArmoryService ArmoryService { get; set; }
        protected IFentetroCommunicatorCollectionService FentetroCommunicatorCollectionService { get; set; }

        public bool SyncingEnabled
        {
            get => GetValue(c => c.SyncingEnabled);
            set => SetValue(c => c.SyncingEnabled, value);
        }

        public bool ManualSyncInProgress
        {
            get => GetValue(c => c.ManualSyncInProgress);
            // Turning manual sync off also releases the syncing reservation, so both cancelling
            // and completing a manual sync leave no reservation selected.
            set { SetValue(c => c.ManualSyncInProgress, value); if (!value) ClearSyncingReservation(); }
        }

        public bool RfidSyncInProgress
        {
            get => GetValue(c => c.RfidSyncInProgress);
            set => SetValue(c => c.RfidSyncInProgress, value);
        }

        public IReservation SyncingReservation
        {
            get => GetValue(c => c.SyncingReservation);
            // Status and StatusBrush are derived from this value, so their change notifications
            // are raised with it.
            set => SetValue(c => c.SyncingReservation, value, c => c.Status, c => c.StatusBrush);
        }

        public RelayCommand StartManualSyncCommand
        {
            get => GetValue(c => c.StartManualSyncCommand);
            set => SetValue(c => c.StartManualSyncCommand, value);
        }

        public ICommand StartManualSyncForDeviceCommand
        {
            get => GetValue(c => c.StartManualSyncForDeviceCommand);
            set => SetValue(c => c.StartManualSyncForDeviceCommand, value);
        }
        public ICommand StartAssignTeamDevicesCommand
        {
            get => GetValue(c => c.StartAssignTeamDevicesCommand);
            set => SetValue(c => c.StartAssignTeamDevicesCommand, value);
        }

        public RelayCommand CancelManualSyncCommand
        {
            get => GetValue(c => c.CancelManualSyncCommand);
            set => SetValue(c => c.CancelManualSyncCommand, value);
        }

        public RelayCommand ClearDeviceSyncCommand
        {
            get => GetValue(c => c.ClearDeviceSyncCommand);
            set => SetValue(c => c.ClearDeviceSyncCommand, value);
        }

        public RelayCommand SyncHostDeviceCommand
        {
            get => GetValue(c => c.SyncHostDeviceCommand);
            set => SetValue(c => c.SyncHostDeviceCommand, value);
        }

        public RelayCommand ClearAssignedDevicesCommand
        {
            get => GetValue(c => c.ClearAssignedDevicesCommand);
            set => SetValue(c => c.ClearAssignedDevicesCommand, value);
        }

        public RelayCommand ToggleEquipmentDisableCommand
        {
            get => GetValue(c => c.ToggleEquipmentDisableCommand);
            set => SetValue(c => c.ToggleEquipmentDisableCommand, value);
        }

        public ConcurrentObservableCollection<ReservationDeviceViewModel> AllHostDevices
        {
            get => GetValue(c => c.AllHostDevices);
            set => SetValue(c => c.AllHostDevices, value);
        }

        public ObservableCollection<SelectableItem<DeviceType>> DeviceTypeFilters
        {
            get => GetValue(c => c.DeviceTypeFilters);
            set => SetValue(c => c.DeviceTypeFilters, value);
        }

        public ObservableCollection<GroupFilter> GroupFilters
        {
            get => GetValue(c => c.GroupFilters);
            set => SetValue(c => c.GroupFilters, value);
        }

        public GroupFilter SelectedGroupFilter
        {
            get => GetValue(c => c.SelectedGroupFilter);
            // The filtered device list depends on the group, so it is re-notified whenever the
            // selection changes.
            set => SetValue(c => c.SelectedGroupFilter, value, x => FilteredReservationDevices);
        }

        public string Status
        {
            // Shows the swipe prompt when idle, or the syncing message formatted with the
            // reservation's user name.
            get
            {
                return SyncingReservation == null
                    ? DisplayResources.SwipePlayerCard
                    : DisplayResources.SyncingPlayerMessage.FormatWith(SyncingReservation.UserName);
            }
        }

        public Brush StatusBrush => SyncingReservation == null ? Brushes.White : Brushes.Green;

        public bool CcmConnected
        {
            get => GetValue(c => c.CcmConnected);
            set => SetValue(c => c.CcmConnected, value);
        }

        public ICommand SelectDeviceTypeFilterCommand
        {
            get => GetValue(c => c.SelectDeviceTypeFilterCommand);
            set => SetValue(c => c.SelectDeviceTypeFilterCommand, value);
        }

        public bool AssignTeamDevicesInProgress
        {
            get => GetValue(c => c.AssignTeamDevicesInProgress);
            // Team assignment mode changes what the view shows, so the filtered list is
            // re-notified with it.
            set => SetValue(c => c.AssignTeamDevicesInProgress, value, c => c.FilteredReservationDevices);
        }

        public EquipmentAssignmentTeamViewModel SyncingTeam
        {
            get => GetValue(c => c.SyncingTeam);
            set => SetValue(c => c.SyncingTeam, value);
        }

        /// <summary>
        /// Enables swipe handling and subscribes to entry tag reads on the shared RfidMonitor.
        /// StopSyncing undoes both and closes any open manual sync.
        /// </summary>
        public void StartSyncing()
        {
            SyncingEnabled = true;
            StartRfidCommunicators();
        }

        public void StopSyncing()
        {
            SyncingEnabled = false;
            StopRfidCommunicators();
            CancelManualSync();
        }

        private void StartRfidCommunicators()
        {
            RfidMonitor.Instance.EntryTagRead += OnRfidRead;
        }

        private void StopRfidCommunicators()
        {
            RfidMonitor.Instance.EntryTagRead -= OnRfidRead;
        }

        /// <summary>
        /// Does nothing when no reservation is syncing. Otherwise the reservation is told to stop
        /// syncing before it is dropped, so its own state matches this one.
        /// </summary>
        private void ClearSyncingReservation()
        {
            if (SyncingReservation == null) return;

            SyncingReservation.StopSyncing();
            SyncingReservation = null;
        }

        private void OnCardSwipeMessage(CardSwipeMessage message)
        {
            // Swipes are ignored while syncing is disabled, and inside the UI callback also while
            // a tag batch is being gathered or a manual sync is open.
            if (!SyncingEnabled) return;

            UiThread.Invoke(() =>
            {
                if (_gatherTagsTimer.Enabled || ManualSyncInProgress)
                    return;

                // A swipe during a listening window ends that window early. The loop then clears
                // its captured reservation only if the same user is still syncing, so a different
                // player's swipe is not undone.
                if (RfidSyncInProgress)
                {
                    _rfidSyncTimeout.Set();
                    Thread.Sleep(TimeSpan.FromMilliseconds(100)); 
                }

                // An unmatched card gives null, and StartReservationSync then returns without
                // changing anything.
                var reservation = _getAllReservations().FirstOrDefault(r => r.IsCardMatch(message.Track1));
                // With no entry reader connected no tag can arrive, so the swipe opens a manual
                // sync straight away.
                StartReservationSync(reservation, !RfidMonitor.Instance.AnyEntryReadersConnected);
            });
        }

        /// <summary>
        /// The reservation's own StartSyncing decides; on false nothing changes. On success,
        /// commands re-query CanExecute so StartManualSyncCommand becomes available, and then
        /// either manual mode opens or the RFID loop is woken for one window.
        /// </summary>
        private void StartReservationSync(IReservation reservation, bool asManualSync)
        {
            if (reservation == null) return;

            if (reservation.StartSyncing())
            {
                SyncingReservation = reservation;
                RelayCommand.FireCanExecuteChanged();
                if (asManualSync) StartManualSync();
                else _startRfidSyncEvent.Set();
            }
        }

        private void StartManualSync(IReservation reservation)
        {
            StartReservationSync(reservation, true);
        }

        /// <summary>
        /// Ends any RFID window so a tag cannot override the operator's pick. OnRfidRead and
        /// GatherTagsTimerCompleted both ignore input while ManualSyncInProgress is true. The
        /// device list is then refreshed for the operator.
        /// </summary>
        private void StartManualSync()
        {
            ManualSyncInProgress = true;
            if (RfidSyncInProgress)
            {
                _rfidSyncTimeout.Set();
            }
            OnPropertyChanged(x => x.FilteredReservationDevices);
        }
        
        /// <summary>
        /// Toggles team assignment mode rather than setting it, so invoking the command twice turns
        /// it off again. The given team's device filtering and reservation selections are reset
        /// each time.
        /// </summary>
        private void StartAssignTeamDeviceSync(EquipmentAssignmentTeamViewModel team)
        {
            AssignTeamDevicesInProgress = !AssignTeamDevicesInProgress;
            SyncingTeam = team;
            if (team != null)
            {
                team.IsFilteringDevices = false;
                team.Reservations.ForEach(x =>
                {
                    x.IsSelected = false;
                });
            }
        }

        /// <summary>
        /// Sends the disable toggle to the web API on a pool thread without waiting for it. Then
        /// every reservation bound to this device's address is cleared locally, and the device's
        /// flags are flipped and reset.
        /// </summary>
        private void ToggleEquipmentDisable(ReservationDeviceViewModel hostDevice)
        {
            ThreadPool.QueueUserWorkItem(async x => await _webApiService.ToggleEquipmentDisable(hostDevice.ZigbeeAddress));

            _getAllReservations().Where(x => x.HostDeviceAddress == hostDevice.ZigbeeAddress).ForEach(x => x.ClearSync());
            hostDevice.IsDisabled = !hostDevice.IsDisabled;
            hostDevice.IsSelected = false;
            hostDevice.AssignedPlayerName = null;
        }


        /// <summary>
        /// Lists a device when it matches a selected type (or no type is selected), when it is in
        /// the selected group (or "All" is selected), and when no reservation holds its address.
        /// For example, with only type A selected, a type B device is hidden, and so is a type A
        /// device already bound. A null group filter yields nothing.
        /// </summary>
        public IEnumerable<ReservationDeviceViewModel> FilteredReservationDevices =>
            AllHostDevices.Where(x =>
                    (!SelectedDeviceTypes.Any() || SelectedDeviceTypes.Contains(x.DeviceType)) &&
                    (SelectedGroupFilter != null) && (SelectedGroupFilter.IsAllGroups || x.GroupName == SelectedGroupFilter.Name) &&
                    !IsDeviceInUse(x)) // Do not allow to select the device in use
                .OrderBy(x => x.DeviceName);

        /// <summary>
        /// Yields "All" first, then one filter per distinct group name in ordinal-default sort
        /// order; groups B, A, B give All, A, B.
        /// </summary>
        private IEnumerable<GroupFilter> AvailableGroupFilters
        {
            get
            {
                yield return _allGroupFilter;
                if (AllHostDevices.Any())
                {
                    foreach (var grp in AllHostDevices.Select(x => x.GroupName).Distinct().OrderBy(x => x))
                    {
                        yield return new GroupFilter(grp, false);
                    }
                }
            }
        }

        private IEnumerable<DeviceType> SelectedDeviceTypes =>
            DeviceTypeFilters.Where(x => x.IsSelected).Select(x => x.Entity);

        /// <summary>
        /// Stores the type only when exactly one type is selected and it is this one, so adding a
        /// second type or deselecting leaves the remembered choice unchanged.
        /// </summary>
        private void SelectDeviceTypeFilter(SelectableItem<DeviceType> obj)
        {
            if(obj.IsSelected && DeviceTypeFilters.Count(x => x.IsSelected) == 1)
            {
                var systemInformation = _systemInformationService.GetSystemInformation();
                systemInformation.LastEquipmentAssignmentDeviceTypeFilter = obj.Entity;
                _systemInformationService.SaveSystemInformation(systemInformation);
            }
            OnPropertyChanged(x => x.FilteredReservationDevices);
        }

        /// <summary>
        /// Replaces the device list (kept as is if no loader was given), clears all type filters,
        /// and restores the single remembered type unless it is DeviceType.None. The group filters
        /// are then rebuilt on the UI thread, and the selection is reset to "All".
        /// </summary>
        public async void LoadHostDevices()
        {
            if (_getAllArmoryDevices != null) AllHostDevices.ClearAndAddRange(await _getAllArmoryDevices());

            DeviceTypeFilters.ForEach(x => x.IsSelected = false);
            var systemInformation = _systemInformationService.GetSystemInformation();
            if (systemInformation != null && systemInformation.LastEquipmentAssignmentDeviceTypeFilter != DeviceType.None)
            {
                var filter = DeviceTypeFilters.FirstOrDefault(x => x.Entity == systemInformation.LastEquipmentAssignmentDeviceTypeFilter);
                if (filter != null) filter.IsSelected = true;
            }

            await UiThread.Invoke(() =>
            {
                GroupFilters.Clear();
                foreach (var filter in AvailableGroupFilters)
                {
                    GroupFilters.Add(filter);
                }

                SelectedGroupFilter = _allGroupFilter;
            });
        }
        
        /// <summary>
        /// A device counts as in use when any reservation's HostDeviceAddress equals its
        /// ZigbeeAddress.
        /// </summary>
        private bool IsDeviceInUse(ReservationDeviceViewModel reservationDevice)
        {
            return _getAllReservations().Any(x => x.HostDeviceAddress == reservationDevice.ZigbeeAddress);
        }

        private void CancelManualSync()
        {
            if (ManualSyncInProgress) ManualSyncInProgress = false;
        }

        /// <summary>
        /// Each iteration is one listening window: it clears old tags, listens until signalled or
        /// SyncTimeOut passes, then stops. The reservation captured at the start is compared by
        /// user name at the end. If the same user is still syncing without a manual sync taking
        /// over, no device was bound, and that reservation is released.
        /// </summary>
        private void RfidSyncingThread()
        {
            while (!Disposed && _startRfidSyncEvent.WaitOne())
            {
                RfidSyncInProgress = true;
                var syncingReservation = SyncingReservation;

                _tagEvents.Clear();
                // Reset discards any Set left over from before this window, so the wait below
                // really waits.
                _rfidSyncTimeout.Reset();
                RfidMonitor.Instance.StartEntryListening();
                _rfidSyncTimeout.WaitOne(SyncTimeOut);
                RfidMonitor.Instance.StopEntryListening();

                if (syncingReservation != null && SyncingReservation != null
                                               && SyncingReservation.UserName == syncingReservation.UserName
                                               && !ManualSyncInProgress)
                {
                    ClearSyncingReservation();
                }

                RfidSyncInProgress = false;
            }
        }

        private void OnRfidRead(object sender, TagReadEventArgs e)
        {
            // Reads count only while a reservation is syncing through RFID rather than manual
            // mode.
            if (SyncingReservation == null || ManualSyncInProgress) return;

            var armoryDevice = AllHostDevices.FirstOrDefault(x => x.RfidAddress == e.Tag);
            if (armoryDevice == null) return;

            var assignedReservation = _getAllReservations().FirstOrDefault(r => r.HostDeviceAddress == armoryDevice.ZigbeeAddress);
            // Tags for unknown devices, or for devices already bound to a reservation, are dropped
            // before they can enter the batch.
            if (assignedReservation != null) return;

            _tagEvents.Add(e);
            StartTagReadTimer();
        }

        /// <summary>
        /// Picks the tag read most often in the batch; for example, reads X, Y, X give X. Because
        /// the ordering is stable, a tie goes to the tag seen first. After binding, the listening
        /// window is ended early.
        /// </summary>
        private void GatherTagsTimerCompleted()
        {
            StopTagReadTimer();
            if (SyncingReservation == null || ManualSyncInProgress) return;

            var hostDeviceTag = _tagEvents.GroupBy(x => x.Tag)
                .OrderByDescending(g => g.Count())
                .First().First();
            var hostDevice = AllHostDevices.FirstOrDefault(x => x.RfidAddress == hostDeviceTag.Tag);
            if (hostDevice == null) return;

            SyncHostDevice(hostDevice);
            _rfidSyncTimeout.Set();
        }

        /// <summary>
        /// Used by both the operator's pick and the RFID gather. The device is first taken from any
        /// reservation holding it, then bound to the syncing reservation, the change is reported,
        /// and preload information is pushed. Finally both manual sync and the syncing reservation
        /// are closed.
        /// </summary>
        private void SyncHostDevice(ReservationDeviceViewModel armoryDevice)
        {
            if (armoryDevice == null || SyncingReservation == null) return;

            var reservation = _getAllReservations().FirstOrDefault(r => r.HostDeviceAddress == armoryDevice.ZigbeeAddress);
            if (reservation != null)
            {
                ClearSync(reservation);
            }

            // Read before MarkSynced overwrites it, so SyncDataModified listeners learn which
            // device the reservation left.
            var previousHostAddress = SyncingReservation.HostDeviceAddress;
            SyncingReservation.MarkSynced(armoryDevice.ZigbeeAddress, armoryDevice.Color.ToBrush(), armoryDevice.DeviceType, armoryDevice.DeviceName);
            OnSyncDataModified(SyncingReservation, previousHostAddress);
            SyncingReservation.SendActivePreloadInformation(true);

            CancelManualSync();
            ClearSyncingReservation();
        }

        private void ClearSync(IReservation reservation)
        {
            var oldHostAddress = reservation.HostDeviceAddress;

            // Matches on the address the reservation still holds, so this must run before
            // reservation.ClearSync.
            AllHostDevices.Where(x => x.ZigbeeAddress == reservation.HostDeviceAddress).ForEach(x =>
            {
                x.IsSelected = false; x.AssignedPlayerName = null;
            });
            reservation.ClearSync();
            OnSyncDataModified(reservation, oldHostAddress);
        }

        private void OnSyncDataModified(IReservation reservation, string previousHostAddress)
        {
            SyncDataModified?.Invoke(this, new SyncDataModifiedEventArgs(reservation, previousHostAddress));
        }

        public void ClearAssignedDevices(EquipmentAssignmentTeamViewModel team)
        {
            if (team == null) return;
            // The team clears its own assignments against the full device list, and the filtered
            // list is then refreshed so freed devices reappear.
            team.ClearAssignedDevices(AllHostDevices);
            OnPropertyChanged(x => x.FilteredReservationDevices);
        }

        private void StartTagReadTimer()
        {
            // The lock keeps the Enabled check together with Start or Stop, since tag reads and
            // the timer's Elapsed handler run on different threads.
            lock (_gatherTagsTimer)
            {
                if (!_gatherTagsTimer.Enabled) _gatherTagsTimer.Start();
            }
        }

        private void StopTagReadTimer()
        {
            lock (_gatherTagsTimer)
            {
                if (_gatherTagsTimer.Enabled) _gatherTagsTimer.Stop();
            }
        }

        /// <summary>
        /// A second call returns at the Disposed check. The first call wakes the RFID loop and
        /// disposes the start event before the base class finishes disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (Disposed) return;
                if (disposing)
                {
                    if (_startRfidSyncEvent != null)
                    {
                        _startRfidSyncEvent.Set();
                        _startRfidSyncEvent.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// A type filter can be toggled only when at least one loaded device has that type.
        /// </summary>
        private bool CanSelectDeviceTypeFilter(SelectableItem<DeviceType> obj)
        {
            return AllHostDevices != null && AllHostDevices.Any(x => x.DeviceType == obj.Entity);
        }
    }
}
