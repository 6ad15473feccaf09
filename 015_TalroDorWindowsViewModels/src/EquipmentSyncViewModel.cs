/*
 * Pairs a player's reservation with an armory device once the player swipes a card, either by
 * letting the user pick a device or by reading RFID tags. A swipe picks the reservation whose card
 * matches track 1 and calls StartReservationSync, which either opens the manual device list or
 * wakes the background RFID thread. That thread listens for up to SyncTimeOut milliseconds while
 * OnRfidRead collects tags for a 500 ms window, and the most-read tag then goes to SyncHostDevice.
 * SyncingReservation, ManualSyncInProgress, RfidSyncInProgress and the two AutoResetEvents are
 * shared by the UI thread, the timer thread and the RFID thread. Swipes are ignored until
 * StartSyncing sets SyncingEnabled, and RFID matching uses AllHostDevices, so
 * LoadInformationDevicesAndStartSyncing (or LoadHostDevices then StartSyncing) has to run first.
 */
namespace TalroDor.Windows.ViewModels
{
    using System;
    using TalroDor.Data.Services;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Threading;
    using System.Timers;

    using Interfaces;

    using PelbeNo.Common;
    using PelbeNo.Common.Extensions;
    using PelbeNo.Common.Languages;
    using PelbeNo.Common.Utility;
    using PelbeNo.IO.Ports.RFID;
    using PelbeNo.IO.Ports.RFID.Enums;
    using PelbeNo.IO.Ports.RFID.EventArguments;
    using PelbeNo.IO.Ports.UsbDevice.Hid.Messages;
    using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
    using PelbeNo.Windows.Commands;
    using PelbeNo.Windows.Extensions;
    using PelbeNo.Windows.ViewModels;

    using EventArguments;
    using Extensions;
    using TalroDor.Common.Interfaces;
    using TalroDor.Common.EventArguments;

    public class EquipmentSyncViewModel : BaseViewModel<EquipmentSyncViewModel>
    {
        #region Constants

        /// <summary>
        /// A word from the device names becomes a filter only when it makes up at least this share
        /// of all words. With 40 words in total, a word seen twice gives 2/40 = 0.05 and is kept; a
        /// word seen once gives 0.025 and is dropped.
        /// </summary>
        private const double FilterPercentageMinimum = 0.05;
        /// <summary>
        /// Milliseconds the RFID thread listens for tags before it gives up and clears the waiting
        /// reservation.
        /// </summary>
        private const int SyncTimeOut = 15000;

        #endregion

        #region Constructor

        /// <summary>
        /// Resolves the hub, armory, RFID and system-information services from Container and passes
        /// them to the full constructor.
        /// </summary>
        public EquipmentSyncViewModel(
            Func<IEnumerable<IReservation>> getAllReservations,
            Func<IEnumerable<IReservationDevice>> getAllArmoryDevices)
            : this(
                getAllReservations,
                getAllArmoryDevices,
                Container.GetObject<IEventHub>(),
                Container.GetObject<IArmoryService>(),
                Container.GetObject<IEntryRfidCommunicator>(),
                Container.GetObject<ISystemInformationService>())
        {
        }

        /// <summary>
        /// Stores the two delegates, which are called again on every lookup so each check sees the
        /// current reservations and devices. It then wires the commands and subscriptions and
        /// starts the RFID thread for the life of the object.
        /// </summary>
        public EquipmentSyncViewModel(
            Func<IEnumerable<IReservation>> getAllReservations,
            Func<IEnumerable<IReservationDevice>> getAllArmoryDevices,
            IEventHub eventHub,
            IArmoryService armoryService,
            IEntryRfidCommunicator rfidCommunicator,
            ISystemInformationService systemInformationService)
        {
            this._getAllReservations = getAllReservations;
            this._getAllArmoryDevices = getAllArmoryDevices;

            this.ArmoryService = armoryService;
            this.RfidCommunicator = rfidCommunicator;
            this.EventHub = eventHub;
            this.SystemInformationService = systemInformationService;

            // Dereferences SystemInformationService with no null check, so a null service throws
            // here. The hub and the RFID communicator, by contrast, are both checked below.
            this.LoadSystemInformation();

            this.AllHostDevices = new ObservableCollection<IReservationDevice>();
            this.AvailableFilters = new ObservableCollection<FilterViewModel>();
            this.FilteredHostDevices = new ObservableCollection<IReservationDevice>();

            // Elapsed is raised on a thread-pool thread. GatherTagsTimerCompleted stops the timer
            // itself, so each burst of tag reads gets one 500 ms window.
            this._gatherTagsTimer = new System.Timers.Timer(500);
            this._gatherTagsTimer.Elapsed += (o, e) => this.GatherTagsTimerCompleted();

            // Enabled only while a reservation is waiting to be paired. StartReservationSync calls
            // FireCanExecuteChanged so the button state updates.
            this.StartManualSyncCommand = new RelayCommand(p => this.StartManualSync(), p => this.SyncingReservation != null);
            this.StartManualSyncForDeviceCommand = new RelayCommand(p => this.StartManualSync((IReservation)p), p => p is IReservation && this.SyncingEnabled);
            this.CancelManualSyncCommand = new RelayCommand(p => this.CancelManualSync());
            this.SyncHostDeviceCommand = new RelayCommand(p => this.SyncHostDevice((IReservationDevice)p));
            this.ClearDeviceSyncCommand = new RelayCommand(p => this.ClearSync(p as IReservation));

            if (this.EventHub != null)
            {
                this.EventHub.Subscribe<CardSwipeMessage>(this.OnCardSwipeMessage);
                this.EventHub.Subscribe<CCMConnectionChangedEventArgs>(this.OnCcmConnectionStateChanged);
                this.EventHub.Subscribe<DeviceConnectionEventArgs>(this.OnDeviceConnection);
                this.EventHub.Subscribe<DeviceConnectionLostEventArgs>(this.OnDeviceConnectionLost);
            }

            if (this.RfidCommunicator != null)
            {
                // Seeds the flag from the current state; later changes come in through
                // ConnectionStateChanged.
                this.RfidConnected = this.RfidCommunicator.ConnectionState == RfidConnectionState.Opened;

                this.RfidCommunicator.TagRead += this.OnRfidRead;
                this.RfidCommunicator.ConnectionStateChanged += this.RfidCommunicatorConnectionStateChanged;

                // Background thread, so it does not keep the process alive; it spends most of its
                // time blocked on _startRfidSyncEvent.
                var rfidSyncingThread = new Thread(this.RfidSyncingThread) { IsBackground = true };
                rfidSyncingThread.Start();
            }
        }

        /// <summary>
        /// Order matters: settings are reloaded, then the device list and filters are rebuilt, and
        /// only then is syncing enabled and the port opened.
        /// </summary>
        public void LoadInformationDevicesAndStartSyncing()
        {
            this.LoadSystemInformation();
            this.LoadHostDevices();
            this.StartSyncing();
        }

        #endregion

        #region Event Handling

        public event EventHandler<SyncDataModifiedEventArgs> SyncDataModified;

        #endregion

        #region Private Variables

        private readonly System.Timers.Timer _gatherTagsTimer;
        private readonly Func<IEnumerable<IReservation>> _getAllReservations;
        private readonly Func<IEnumerable<IReservationDevice>> _getAllArmoryDevices;
        /// <summary>
        /// Set to cut the current listening window short: by a new swipe, by a manual sync, or once
        /// a device is found.
        /// </summary>
        private readonly AutoResetEvent _rfidSyncTimeout = new AutoResetEvent(false);
        /// <summary>
        /// Wakes the RFID thread. Being auto-reset, each Set starts exactly one listening window.
        /// </summary>
        private readonly AutoResetEvent _startRfidSyncEvent = new AutoResetEvent(false);
        /// <summary>
        /// Collects tag reads from the communicator's thread; RfidSyncingThread clears it at the
        /// start of each window.
        /// </summary>
        private readonly ConcurrentBag<TagReadEventArgs> _tagEvents = new ConcurrentBag<TagReadEventArgs>();

        private string _entryRfidHostname;
        private double _entryPower;

        #endregion

        #region Properties

        protected IEventHub EventHub { get; set; }

        protected IArmoryService ArmoryService { get; set; }

        protected IEntryRfidCommunicator RfidCommunicator { get; set; }

        protected ISystemInformationService SystemInformationService { get; set; }

        public bool SyncingEnabled
        {
            get { return this.GetValue(c => c.SyncingEnabled); }
            private set { this.SetValue(c => c.SyncingEnabled, value); }
        }

        public bool ManualSyncInProgress
        {
            get { return this.GetValue(c => c.ManualSyncInProgress); }
            set { this.SetValue(c => c.ManualSyncInProgress, value); }
        }

        public bool RfidSyncInProgress
        {
            get { return this.GetValue(c => c.RfidSyncInProgress); }
            set { this.SetValue(c => c.RfidSyncInProgress, value); }
        }

        public IReservation SyncingReservation
        {
            get { return this.GetValue(c => c.SyncingReservation); }
            // Setting this also raises change notification for Status and StatusBrush, which are
            // both computed from it.
            set { this.SetValue(c => c.SyncingReservation, value, c => c.Status, c => c.StatusBrush); }
        }

        public RelayCommand StartManualSyncCommand
        {
            get { return this.GetValue(c => c.StartManualSyncCommand); }
            set { this.SetValue(c => c.StartManualSyncCommand, value); }
        }

        public ICommand StartManualSyncForDeviceCommand
        {
            get { return this.GetValue(c => c.StartManualSyncForDeviceCommand); }
            set { this.SetValue(c => c.StartManualSyncForDeviceCommand, value); }
        }

        public RelayCommand CancelManualSyncCommand
        {
            get { return this.GetValue(c => c.CancelManualSyncCommand); }
            set { this.SetValue(c => c.CancelManualSyncCommand, value); }
        }

        public RelayCommand ClearDeviceSyncCommand
        {
            get { return this.GetValue(c => c.ClearDeviceSyncCommand); }
            set { this.SetValue(c => c.ClearDeviceSyncCommand, value); }
        }

        public RelayCommand SyncHostDeviceCommand
        {
            get { return this.GetValue(c => c.SyncHostDeviceCommand); }
            set { this.SetValue(c => c.SyncHostDeviceCommand, value); }
        }

        public bool ManualSyncIsDefault
        {
            get { return this.GetValue(c => c.ManualSyncIsDefault); }
            set { this.SetValue(c => c.ManualSyncIsDefault, value); }
        }

        public bool RfidConnected
        {
            get { return this.GetValue(c => c.RfidConnected); }
            set { this.SetValue(c => c.RfidConnected, value); }
        }

        public int CardSwiperConnectedCount
        {
            get { return this.GetValue(c => c.CardSwiperConnectedCount); }
            // Also notifies CardSwiperConnected, which is derived from this count.
            set { this.SetValue(c => c.CardSwiperConnectedCount, value, c => c.CardSwiperConnected); }
        }

        public bool CardSwiperConnected
        {
            get { return this.CardSwiperConnectedCount > 0; }
        }

        public bool CcmConnected
        {
            get { return this.GetValue(c => c.CcmConnected); }
            set { this.SetValue(c => c.CcmConnected, value); }
        }

        public ObservableCollection<FilterViewModel> AvailableFilters
        {
            get { return this.GetValue(c => c.AvailableFilters); }
            set { this.SetValue(c => c.AvailableFilters, value); }
        }

        public ObservableCollection<IReservationDevice> AllHostDevices
        {
            get { return this.GetValue(c => c.AllHostDevices); }
            set { this.SetValue(c => c.AllHostDevices, value); }
        }

        public ObservableCollection<IReservationDevice> FilteredHostDevices
        {
            get { return this.GetValue(c => c.FilteredHostDevices); }
            set { this.SetValue(c => c.FilteredHostDevices, value); }
        }

        public String Status
        {
            get
            {
                // Shows the player's name while a reservation is syncing, otherwise the prompt to
                // swipe a card.
                return this.SyncingReservation != null ?
                    DisplayResources.SyncingPlayerMessage.FormatWith(this.SyncingReservation.UserName) :
                    DisplayResources.SwipePlayerCard;
            }
        }

        public Brush StatusBrush
        {
            get { return this.SyncingReservation != null ? Brushes.Green : Brushes.White; }
        }

        #endregion

        #region Methodss

        /// <summary>
        /// Counts card readers one per connection event, so several connected readers are tracked.
        /// </summary>
        private void OnDeviceConnection(DeviceConnectionEventArgs args)
        {
            if (args.DeviceType == PelbeNo.Common.Enums.DeviceType.CardReader)
            {
                this.CardSwiperConnectedCount += 1;
            }
        }

        private void OnDeviceConnectionLost(DeviceConnectionLostEventArgs args)
        {
            if (args.DeviceType == PelbeNo.Common.Enums.DeviceType.CardReader)
            {
                // Clamped at zero, so a lost event with no matching connection event leaves a
                // count of 0 at 0 rather than -1.
                this.CardSwiperConnectedCount = Math.Max(this.CardSwiperConnectedCount - 1, 0);
            }
        }

        /// <summary>
        /// Copies the RFID host, antenna power and manual-sync default from the current system
        /// information.
        /// </summary>
        public void LoadSystemInformation()
        {
            var systemInformation = this.SystemInformationService.GetSystemInformation();
            this._entryRfidHostname = systemInformation.EntryRfidHostname;
            this._entryPower = systemInformation.EnterAntennaPower;
            this.ManualSyncIsDefault = systemInformation.ManualDeviceSync;
        }

        public void StartSyncing()
        {
            this.SyncingEnabled = true;

            if (this.RfidCommunicator.ConnectionState != RfidConnectionState.Opened)
            {
                // The port is opened on the thread pool so the caller is not blocked.
                // RfidCommunicator is dereferenced with no null check here.
                ThreadPool.QueueUserWorkItem(p => this.RfidCommunicator.OpenPort());
            }
        }

        public void StopSyncing()
        {
            this.SyncingEnabled = false;

            this.ClearSyncingReservation();
        }

        /// <summary>
        /// Lets the reservation end its syncing state before it is dropped; setting null also
        /// refreshes Status and StatusBrush.
        /// </summary>
        private void ClearSyncingReservation()
        {
            if (this.SyncingReservation == null)
            {
                return;
            }

            this.SyncingReservation.StopSyncing();
            this.SyncingReservation = null;
        }

        private void OnCardSwipeMessage(CardSwipeMessage message)
        {
            if (!this.SyncingEnabled)
            {
                return;
            }

            UiThread.Invoke(() =>
            {
                // A swipe is ignored while tags are being gathered or a manual pick is open, so a
                // pairing already under way is not replaced.
                if (this._gatherTagsTimer.Enabled || this.ManualSyncInProgress)
                {
                    return;
                }

                // Signals the RFID thread to end its window, then sleeps 100 ms on the UI thread
                // to give it time to stop listening before the new reservation is set.
                if (this.RfidSyncInProgress)
                {
                    // Stop syncing rfids in order to sync the card swipe
                    this._rfidSyncTimeout.Set();
                    Thread.Sleep(100);
                }

                // Takes the first reservation whose card matches track 1; if none matches,
                // StartReservationSync returns without doing anything.
                var reservation = this._getAllReservations().FirstOrDefault(r => r.IsCardMatch(message.Track1));
                // Falls back to manual when it is configured as the default or when no RFID reader
                // is connected.
                var asManualSync = this.ManualSyncIsDefault || !this.RfidConnected;

                StartReservationSync(reservation, asManualSync);
            });
        }

        /// <summary>
        /// Returns early when there is no reservation or when the reservation's StartSyncing
        /// returns false. Otherwise it records the reservation, refreshes command states, and picks
        /// manual or RFID pairing.
        /// </summary>
        private void StartReservationSync(IReservation reservation, bool asManualSync)
        {
            if (reservation == null)
            {
                return;
            }

            if (!reservation.StartSyncing())
            {
                return;
            }

            this.SyncingReservation = reservation;
            RelayCommand.FireCanExecuteChanged();

            if (asManualSync)
            {
                this.StartManualSync();
            }
            else
            {
                // If the thread is mid-window, the event stays set, so the next window starts as
                // soon as the current one ends.
                this._startRfidSyncEvent.Set();
            }
        }

        private void StartManualSync(IReservation reservation)
        {
            this.StartReservationSync(reservation, true);
        }

        /// <summary>
        /// The flag is set first so OnRfidRead and GatherTagsTimerCompleted ignore tags from then
        /// on. It also stops the RFID thread from clearing the reservation when its window ends.
        /// </summary>
        private void StartManualSync()
        {
            this.ManualSyncInProgress = true;

            if (this.RfidSyncInProgress)
            {
                this._rfidSyncTimeout.Set();
            }

            this.LoadFilteredHostDevices();
        }

        /// <summary>
        /// Replaces the device list with the delegate's current result, then rebuilds the word
        /// filters from it.
        /// </summary>
        public void LoadHostDevices()
        {
            this.AllHostDevices.ClearAndAddRange(this._getAllArmoryDevices());

            this.LoadAvailableFilters();
        }

        private void LoadAvailableFilters()
        {
            // Old filters are disposed on the UI thread before the list is replaced.
            UiThread.Invoke(() =>
            {
                foreach (var f in this.AvailableFilters.ToList())
                {
                    f.Dispose();
                }
            });

            // Splits every device name on spaces. For "Red Rifle" and "Blue Rifle" the words are
            // Red, Rifle, Blue, Rifle, giving Rifle 2/4 = 0.5 and Red and Blue 0.25 each, so all
            // three become filters. An empty device list yields no groups, so no division happens.
            var deviceWords = this.AllHostDevices.SelectMany(x => x.DeviceName.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries)).ToList();
            var filters = new List<FilterViewModel>();
            foreach (var w in deviceWords.GroupBy(x => x))
            {
                var percentage = (double)w.Count() / deviceWords.Count;

                if (percentage >= FilterPercentageMinimum)
                {
                    // Every group holds the same word, so First gives the word itself. Toggling
                    // the filter rebuilds the filtered list.
                    filters.Add(new FilterViewModel(w.First(), x => this.LoadFilteredHostDevices()));
                }
            }

            this.AvailableFilters.ClearAndAddRangeOnUi(filters);
        }

        private void LoadFilteredHostDevices()
        {
            // Selected filters are combined with AND using case-sensitive substring matching. With
            // "Blue" and "Rifle" selected, "Blue Rifle" stays and "Red Rifle" is dropped. Devices
            // already assigned to any reservation are left out, and the result is sorted by name.
            var filters = this.AvailableFilters.Where(x => x.Selected).Select(x => x.Filter).ToList();
            var devices = filters.Any() ?
                this.AllHostDevices.Where(h => filters.All(f => h.DeviceName.Contains(f)) && !this.IsDeviceInUse(h)) :
                this.AllHostDevices.Where(h => !this.IsDeviceInUse(h));
            this.FilteredHostDevices.ClearAndAddRange(devices.OrderBy(x => x.DeviceName));
        }

        /// <summary>
        /// Calls the reservations delegate once per device checked, matching on the Zigbee address.
        /// </summary>
        private bool IsDeviceInUse(IReservationDevice reservationDevice)
        {
            return this._getAllReservations().Any(x => x.HostDeviceAddress == reservationDevice.ZigbeeAddress);
        }

        /// <summary>
        /// Closes the manual pick and drops the waiting reservation without pairing it.
        /// </summary>
        private void CancelManualSync()
        {
            this.ManualSyncInProgress = false;

            this.ClearSyncingReservation();
        }

        /// <summary>
        /// Runs one listening window per wake-up. The timeout event is reset before listening, so a
        /// signal left over from earlier cannot end the new window at once. The reservation is
        /// snapshotted for the check afterwards.
        /// </summary>
        private void RfidSyncingThread()
        {
            // The loop exits when Disposed is true at the time the condition is next evaluated.
            while (!this.Disposed && this._startRfidSyncEvent.WaitOne())
            {
                this.RfidSyncInProgress = true;
                var currentReservation = this.SyncingReservation;

                this._tagEvents.Clear();
                this._rfidSyncTimeout.Reset();
                this.RfidCommunicator.StartListening();

                // Returns after SyncTimeOut or as soon as another path sets _rfidSyncTimeout.
                this._rfidSyncTimeout.WaitOne(SyncTimeOut);

                this.RfidCommunicator.StopListening();

                // If the sync is still in progress, and we're still on the same reservation, and they didn't initiate a manual sync
                // then stop syncing.
                if (currentReservation != null
                    && this.SyncingReservation != null
                    && this.SyncingReservation.UserName == currentReservation.UserName
                    && !this.ManualSyncInProgress)
                {
                    this.ClearSyncingReservation();
                }

                this.RfidSyncInProgress = false;
            }
        }

        private void RfidCommunicatorConnectionStateChanged(object sender, RfidConnectionStateChangedEventArgs e)
        {
            // Treats every state other than Opened as disconnected, which makes card swipes fall
            // back to manual sync.
            this.RfidConnected = e.ConnectionState == RfidConnectionState.Opened;
        }

        private void OnCcmConnectionStateChanged(CCMConnectionChangedEventArgs args)
        {
            this.CcmConnected = args.IsConnected;
        }

        /// <summary>
        /// Only accepts tags while a reservation awaits RFID pairing. Unknown tags and tags of
        /// devices already held by a reservation are dropped. The first accepted tag starts the 500
        /// ms timer, and reads during that time accumulate in _tagEvents.
        /// </summary>
        private void OnRfidRead(object sender, TagReadEventArgs e)
        {
            if (this.SyncingReservation == null || this.ManualSyncInProgress)
            {
                return;
            }

            var armoryDevice = this.AllHostDevices.FirstOrDefault(x => x.RfidAddress == e.Tag);
            if (armoryDevice == null)
            {
                return;
            }

            var deviceInUse = this._getAllReservations().FirstOrDefault(r => r.HostDeviceAddress == armoryDevice.ZigbeeAddress);
            if (deviceInUse != null)
            {
                return;
            }

            this._tagEvents.Add(e);
            if (!this._gatherTagsTimer.Enabled)
            {
                this._gatherTagsTimer.Start();
            }
        }

        private void GatherTagsTimerCompleted()
        {
            // Stops the timer, since it would otherwise fire again every 500 ms.
            if (this._gatherTagsTimer.Enabled)
            {
                this._gatherTagsTimer.Stop();
            }

            // A manual sync or a cleared reservation during the window discards the gathered tags.
            if (this.SyncingReservation == null || this.ManualSyncInProgress)
            {
                return;
            }

            // The tag read most often wins; for reads A, B, A it is A with 2. Ties go to whichever
            // group the bag enumerates first.
            var hostDeviceTag = this._tagEvents
                .GroupBy(x => x.Tag)
                .OrderByDescending(g => g.Count())
                .First()
                .First();

            var armoryDevice = this.AllHostDevices.FirstOrDefault(x => x.RfidAddress == hostDeviceTag.Tag);
            if (armoryDevice == null)
            {
                return;
            }

            this.SyncHostDevice(armoryDevice);

            // Let the Rfid sync stop, since we found one.
            this._rfidSyncTimeout.Set();
        }

        /// <summary>
        /// Takes the device away from any reservation that already holds it, raising
        /// SyncDataModified for that reservation. It then marks the current reservation synced with
        /// the device's address, colour, type and name, and raises the event with the previous
        /// address. The device is beeped only when the CCM is connected. Finally it ends both the
        /// syncing state and the manual pick.
        /// </summary>
        private void SyncHostDevice(IReservationDevice armoryDevice)
        {
            if (armoryDevice == null || this.SyncingReservation == null)
            {
                return;
            }

            var existingReservationWithHostDevice = this._getAllReservations().FirstOrDefault(r => r.HostDeviceAddress == armoryDevice.ZigbeeAddress);
            if (existingReservationWithHostDevice != null)
            {
                this.ClearSync(existingReservationWithHostDevice);
            }

            var previousHostDevice = this.SyncingReservation.HostDeviceAddress;
            this.SyncingReservation.MarkSynced(armoryDevice.ZigbeeAddress, armoryDevice.Color.ToBrush(), armoryDevice.DeviceType, armoryDevice.DeviceName);
            this.OnSyncDataModified(this.SyncingReservation, previousHostDevice);

            if (this.CcmConnected)
            {
                new ServerBeep(armoryDevice.ZigbeeAddress).Send();
            }

            this.SyncingReservation = null;
            this.ManualSyncInProgress = false;
        }

        private void ClearSync(IReservation reservation)
        {
            // Captured before ClearSync so the event carries the address the reservation held
            // before clearing.
            var previousHostDevice = reservation.HostDeviceAddress;
            reservation.ClearSync();
            this.OnSyncDataModified(reservation, previousHostDevice);
        }

        private void OnSyncDataModified(IReservation reservation, string previousHostAddress)
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot leave it null.
            var handler = this.SyncDataModified;
            if (handler != null)
            {
                handler(this, new SyncDataModifiedEventArgs(reservation, previousHostAddress));
            }
        }

        #endregion

        #region IDispose implementamentation

        protected override void Dispose(bool disposing)
        {
            // The lock and the Disposed check make a second call return at once. When disposing,
            // the start event is set to release the RFID thread from its wait before the event is
            // disposed.
            lock (this)
            {
                if (this.Disposed)
                {
                    return;
                }

                if (disposing && this._startRfidSyncEvent != null)
                {
                    this._startRfidSyncEvent.Set();
                    this._startRfidSyncEvent.Dispose();
                }

                base.Dispose(disposing);
            }
        }

        #endregion
    }
}
