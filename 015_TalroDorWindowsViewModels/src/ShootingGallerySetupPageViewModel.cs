/*
 * Loads a facility's saved shooting gallery layout into three collections: devices not yet placed,
 * selected equipment, and client/equipment pairs. It lets the page move devices between them,
 * keeps them in step with armory sync, connection and client response events, and saves the layout
 * when the page unloads. Setup builds the unassigned collection first, because building pairs and
 * selected equipment removes their devices from it. Match creation runs on a thread-pool thread:
 * it assigns ids and teams, registers devices through a Zigbee command queue, and waits on an
 * AutoResetEvent signalled by the registration handler. It then loads devices and navigates to the
 * match page, checking CancellationPending between steps.
 */
#region Using Directives

using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Common.Extensions;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.ViewModels;
using TalroDor.Data.Services;
using TalroDor.Common.Helpers;
using TalroDor.Data.Transports;

#endregion

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Implements the executor, announce-server, game-information and base contexts, and passes
    /// itself as this to the command queue builder and the load strategy; most of the Get* methods
    /// below return fixed match settings for those contexts.
    /// </summary>
    public class ShootingGallerySetupPageViewModel : CombatPageViewModel<ShootingGallerySetupPageViewModel>,
        IBaseExecutorContext, IDeviceIdAnnounceServerFactoryContext, IGameInformationFactoryContext,
        ISuperBaseContext
    {
        /// <summary>
        /// Caps each wait in SendPendingDevices, so pending commands are resent and cancellation is
        /// rechecked at least every 300 ms even when no registration arrives to signal the event.
        /// </summary>
        private const int MaxWaitMilliseconds = 300;

        private readonly IArmoryService _armoryService;

        private readonly IShootingGalleryService _shootingGalleryService;
        private readonly ISystemInformationService _systemInformationService;
        /// <summary>
        /// Cleared at the start of each CreateMatch and set once any paired or selected device
        /// receives a 10-bit id; Are10BitIdsRequired reports it.
        /// </summary>
        private bool _has10Bitids;

        /// <summary>
        /// While true, the create command acts as a cancel button: BeginCreateMatch cancels instead
        /// of starting, and CanCreateMatch always enables it.
        /// </summary>
        private bool _isCreatingMatch;
        /// <summary>
        /// Incremented once per match attempt, before the stop-game command, the load strategy and
        /// the match page read it.
        /// </summary>
        private short _sessionId;

        /// <summary>
        /// Stays null until CreateMatch fetches it, so InfraredBankType can only be read after a
        /// match creation has begun.
        /// </summary>
        private TalroDor.Data.SystemInformation _systemInformation;

        /// <summary>
        /// Rebuilt by every CreateMatch; SendPendingDevices and OnClientDeviceRegistration both
        /// read it, so it is assigned before the registration binding is made.
        /// </summary>
        private ZigbeeCommandQue _zigbeeCommandQue;


        /// <summary>
        /// Resolves the three services from Container and hands them to the private constructor.
        /// </summary>
        public ShootingGallerySetupPageViewModel()
            : this(
                Container.GetObject<IArmoryService>(),
                Container.GetObject<ISystemInformationService>(),
                Container.GetObject<IShootingGalleryService>())
        {
        }

        /// <summary>
        /// Signalled by OnClientDeviceRegistration when every queued device reports success; an
        /// AutoResetEvent releases one waiter and resets itself, so each signal ends one wait in
        /// SendPendingDevices.
        /// </summary>
        private readonly AutoResetEvent _successAutoReset = new AutoResetEvent(false);

        /// <summary>
        /// The services are stored before Setup runs, because Setup reads the armory service to
        /// load the saved layout. CreateMatchCommand is created inside Setup, after the collections
        /// it checks exist.
        /// </summary>
        private ShootingGallerySetupPageViewModel(
            IArmoryService armoryService,
            ISystemInformationService systemInformationService,
            IShootingGalleryService shootingGalleryService)
            : base(DisplayResources.ShootingGallerySetupPage, DisplayResources.UnrankedGames, "ShootingGallery")
        {
            _armoryService = armoryService;
            _systemInformationService = systemInformationService;
            _shootingGalleryService = shootingGalleryService;
            FindDevicesCommand = new RelayCommand(FindDevices, CanFindDevices);

            Setup();
        }

        public ICommand CreateMatchCommand { get; private set; }

        public ICommand FindDevicesCommand { get; private set; }

        /// <summary>
        /// FindDevices moves this through Idle, Initializing, SearchingZigbee (only when
        /// connected), SearchingShootingGallery and back to Idle; any value other than Idle blocks
        /// a new search.
        /// </summary>
        public FindDeviceStatus FindDeviceStatus
        {
            get { return GetValue(c => c.FindDeviceStatus); }
            set { SetValue(c => c.FindDeviceStatus, value); }
        }

        public ObservableCollection<HostDeviceGroupViewModel> HostDeviceGroupViewModels
        {
            get { return GetValue(c => HostDeviceGroupViewModels); }
            set { SetValue(c => c.HostDeviceGroupViewModels, value); }
        }

        /// <summary>
        /// Set only from connection-changed events; CanCreateMatch requires it, and FindDevices
        /// skips the Zigbee status request without it.
        /// </summary>
        public bool IsCcmConnected
        {
            get { return GetValue(c => IsCcmConnected); }
            set { SetValue(c => c.IsCcmConnected, value); }
        }

        public SelectedShootingGalleryClientsViewModel SelectedShootingGalleryClientsViewModel { get; private set; }

        public SelectedShootingGalleryEquipmentViewModel SelectedShootingGalleryEquipmentViewModel { get; private set; }

        /// <summary>
        /// Written as a side effect of CanCreateMatch and BeginCreateMatch, so the button label
        /// names the first unmet requirement each time the command is re-queried.
        /// </summary>
        public string StartMatchText
        {
            get { return GetValue(c => c.StartMatchText); }
            set { SetValue(c => c.StartMatchText, value); }
        }

        public UnassignedShootingGalleryDevicesViewModel UnassignedShootingGalleryDevicesViewModel { get; private set; }

        /// <summary>
        /// Lazily concatenates all three collections on each enumeration, so it reflects their
        /// current contents; the sync handler dedupes it by Id before building a dictionary, since
        /// ToDictionary throws on duplicate keys.
        /// </summary>
        private IEnumerable<IShootingGalleryDevice> ShootingGalleryDevices
        {
            get
            {
                return UnassignedShootingGalleryDevicesViewModel.ShootingGalleryDevices
                    .Concat(SelectedShootingGalleryClientsViewModel.ShootingGalleryDevices)
                    .Concat(SelectedShootingGalleryEquipmentViewModel.ShootingGalleryDevices);
            }
        }

        /// <summary>
        ///     Gets the loadable device view models.
        /// </summary>
        /// <value>
        ///     The loadable device view models.
        /// </value>
        public IEnumerable<ILoadableDevice> AllLoadableDevices
        {
            // Selected equipment followed by the equipment side of each client pair; the minimum
            // and maximum refresh times are computed over this sequence.
            get
            {
                return
                    SelectedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModels.Concat(
                        SelectedShootingGalleryClientsViewModel.ShootingGalleryEquipmentViewModels);
            }
        }

        public bool CancellationPending { get; private set; }

        /// <summary>
        ///     Gets the type of the infrared bank.
        /// </summary>
        /// <value>
        ///     The type of the infrared bank.
        /// </value>
        public InfraredBankType InfraredBankType
        {
            // Needs _systemInformation, which is only assigned inside CreateMatch.
            get { return _systemInformation.InfraredBankType; }
        }

        public event EventHandler CreatingMatch;

        /// <summary>
        ///     Ares the10bit ids required.
        /// </summary>
        /// <returns></returns>
        public bool Are10BitIdsRequired()
        {
            // Reflects the last CreateMatch run, which sets the flag while assigning ids.
            return _has10Bitids;
        }

        /// <summary>
        ///     Gets the 10bit devices that shoot.
        /// </summary>
        /// <returns></returns>
        public IList<ICalnoNexPlayerData> Get10BitDevicesThatShoot()
        {
            // Same devices as AllLoadableDevices, kept only if the type can shoot 10-bit and
            // DeviceId is not 0; CreateMatch assigns ids of 1 to 1000 to such devices before
            // loading.
            return
                SelectedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModels.Concat(
                    SelectedShootingGalleryClientsViewModel.ShootingGalleryEquipmentViewModels)
                    .Where(x => x.DeviceType.CanShoot10Bit() && x.DeviceId != 0)
                    .ToList<ICalnoNexPlayerData>();
        }

        /// <summary>
        ///     Gets the after damage invulnerability milliseconds.
        /// </summary>
        /// <returns></returns>
        public uint GetAfterDamageInvulnerabilityMilliseconds()
        {
            return 1;
        }

        /// <summary>
        ///     Gets all gun devices.
        /// </summary>
        /// <returns></returns>
        public IList<IDeviceData> GetAllGunDevices()
        {
            // Draws slave devices only from selected equipment, not from client pairs, and keeps
            // those whose type can shoot.
            return
                SelectedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModels.SelectMany(
                    x => x.SlaveDeviceDatas)
                    .Where(x => x.DeviceType.CanShoot())
                    .ToList();
        }

        /// <summary>
        /// No domination bucket colours are supplied for this mode.
        /// </summary>
        public IEnumerable<DominationBucketColor> GetDominationBucketColors()
        {
            return new DominationBucketColor[] {};
        }

        /// <summary>
        ///     Gets the friendly fire.
        /// </summary>
        /// <returns></returns>
        public bool GetFriendlyFire()
        {
            return false;
        }

        /// <summary>
        ///     Gets the hidden team number.
        /// </summary>
        /// <returns></returns>
        public byte GetHiddenTeamNumber()
        {
            return 2;
        }

        /// <summary>
        ///     Gets the match countdown milliseconds.
        /// </summary>
        /// <returns></returns>
        public int GetMatchCountdownMilliseconds()
        {
            return 5000;
        }

        /// <summary>
        ///     Gets the match duration inflated milliseconds.
        /// </summary>
        public int GetMatchDurationInflatedMilliseconds()
        {
            // Pads the duration by 5 percent: 300000 ms times 1.05 gives 315000 ms, truncated to
            // int.
            return (int) (GetMatchDurationMilliseconds()*1.05);
        }

        /// <summary>
        ///     Gets the match duration milliseconds.
        /// </summary>
        public int GetMatchDurationMilliseconds()
        {
            // A fixed five-minute match: 5 x 60 x 1000 = 300000 ms.
            return (int) TimeSpan.FromMinutes(5).TotalMilliseconds;
        }

        /// <summary>
        ///     Gets the match session id.
        /// </summary>
        public short GetMatchSessionId()
        {
            // Returns the id incremented by the most recent CreateMatch.
            return _sessionId;
        }

        /// <summary>
        ///     Gets the maximum refresh time.
        /// </summary>
        public short GetMaximumRefreshTime()
        {
            // Delegates to MatchUtility over the same loadable devices the queue and strategy use.
            return MatchUtility.GetMaximumRefreshTime(AllLoadableDevices);
        }

        /// <summary>
        ///     Gets the minimum refresh time.
        /// </summary>
        public short GetMinimumRefreshTime()
        {
            return MatchUtility.GetMinimumRefreshTime(AllLoadableDevices);
        }

        /// <summary>
        ///     Gets the respawn delay milliseconds.
        /// </summary>
        /// <returns></returns>
        public uint GetRespawnDelayMilliseconds()
        {
            return 1;
        }

        /// <summary>
        ///     Adds to unassigned.
        /// </summary>
        /// <param name="shootingGalleryDevice">The shooting gallery device.</param>
        /// <param name="armoryDeviceGroup">The armory device group.</param>
        /// <returns></returns>
        public void AddShootingGalleryDeviceToUnassigned(IShootingGalleryDevice shootingGalleryDevice,
            IArmoryDeviceGroup armoryDeviceGroup = null)
        {
            // Callers that already know the group pass it; otherwise the armory service looks the
            // group up by device id.
            if (armoryDeviceGroup == null)
            {
                armoryDeviceGroup = _armoryService.FindGroupForDevice(shootingGalleryDevice.Id);
            }
            UnassignedShootingGalleryDevicesViewModel.Add(armoryDeviceGroup, shootingGalleryDevice);
        }

        public void AddToSelectedShootingGalleryEquipment(
            ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            SelectedShootingGalleryEquipmentViewModel.Add(shootingGalleryEquipmentViewModel);
        }

        /// <summary>
        /// Snapshots pairs and every device from all three collections into a transport and saves
        /// it before the base unload runs.
        /// </summary>
        public override void PageUnloaded()
        {
            var shootingGalleryTransport = new ShootingGalleryTransport
            {
                ShootingGalleryPairs = SelectedShootingGalleryClientsViewModel.PairedShootingGalleryEquipmentViewModels,
                ShootingGalleryDevices = ShootingGalleryDevices,
                
            };
            _armoryService.SaveShootingGallery(shootingGalleryTransport);
            base.PageUnloaded();
        }

        /// <summary>
        ///     Removes from paired.
        /// </summary>
        /// <param name="shootingGalleryEquipmentViewModel">The shooting gallery equipment view model.</param>
        /// <param name="pairedShootingGalleryEquipmentViewModel">The paired shooting gallery equipment view model.</param>
        /// <returns></returns>
        public bool RemoveFromPairedDevices(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel,
            out PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel)
        {
            // Removes the equipment from whichever pair holds it; the pair comes back through the
            // out parameter so callers can pass it to RemoveFromPairedDevicesIfEmpty.
            return
                SelectedShootingGalleryClientsViewModel.Remove(shootingGalleryEquipmentViewModel,
                    out pairedShootingGalleryEquipmentViewModel);
        }

        /// <summary>
        ///     Removes from paired.
        /// </summary>
        /// <param name="shootingGalleryClientViewModel">The shooting gallery client view model.</param>
        /// <param name="pairedShootingGalleryEquipmentViewModel">The paired shooting gallery equipment view model.</param>
        /// <returns></returns>
        public bool RemoveFromPairedDevices(ShootingGalleryClientViewModel shootingGalleryClientViewModel,
            out PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel)
        {
            return
                SelectedShootingGalleryClientsViewModel.Remove(shootingGalleryClientViewModel,
                    out pairedShootingGalleryEquipmentViewModel);
        }

        /// <summary>
        /// A pair that still holds a client or equipment is kept and false is returned; an empty
        /// pair has its stored record deleted before it leaves the collection.
        /// </summary>
        public bool RemoveFromPairedDevicesIfEmpty(
            PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel)
        {
            if (!pairedShootingGalleryEquipmentViewModel.IsEmpty)
            {
                return false;
            }
            _armoryService.DeleteShootingGalleryPair(pairedShootingGalleryEquipmentViewModel.Id);
            return SelectedShootingGalleryClientsViewModel.Remove(pairedShootingGalleryEquipmentViewModel);
        }

        /// <summary>
        ///     Removes from selected weapons.
        /// </summary>
        /// <param name="hostDeviceViewModel">The host device view model.</param>
        /// <returns></returns>
        public bool RemoveFromSelectedShootingGalleryEquipmentViewModel(
            ShootingGalleryEquipmentViewModel hostDeviceViewModel)
        {
            return SelectedShootingGalleryEquipmentViewModel.Remove(hostDeviceViewModel);
        }

        public bool RemoveFromUnassigned(IShootingGalleryDevice shootingGalleryDevice)
        {
            return UnassignedShootingGalleryDevicesViewModel.Remove(shootingGalleryDevice);
        }

        public bool UnassignedContains(ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            return UnassignedShootingGalleryDevicesViewModel.Contains(shootingGalleryClientViewModel);
        }

        public bool UnassignedContains(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            return UnassignedShootingGalleryDevicesViewModel.Contains(shootingGalleryEquipmentViewModel);
        }

        /// <summary>
        /// Both the initial load and armory sync filter devices with this, so only these types ever
        /// appear on the page.
        /// </summary>
        private static bool IsHostDevice(IArmoryDevice armoryDevice)
        {
            return IsHostDevice(armoryDevice.DeviceType);
        }

        /// <summary>
        /// Seven device types count as host devices; CCMS becomes a client view model and the other
        /// six become equipment view models.
        /// </summary>
        private static bool IsHostDevice(DeviceType deviceType)
        {
            return deviceType.Equals(DeviceType.ClassicTrainingSimulator) ||
                   deviceType.Equals(DeviceType.ThunderCrosshairs) ||
                   deviceType.Equals(DeviceType.ThunderFlashlight) ||
                   deviceType.Equals(DeviceType.Thunder) ||
                   deviceType.Equals(DeviceType.Lightning) ||
                   deviceType.Equals(DeviceType.RedeemerFlashlight) ||
                   deviceType.Equals(DeviceType.CCMS);
        }

        /// <summary>
        /// Acts as a toggle. A press while a match is being created only sets CancellationPending
        /// and clears the flag, and the worker returns at its next check. Otherwise the flag is
        /// reset, the label changes to cancel, and CreateMatch is queued on the thread pool.
        /// </summary>
        private void BeginCreateMatch(object obj)
        {
            if (_isCreatingMatch)
            {
                CancellationPending = true;
                _isCreatingMatch = false;
                return;
            }

            CancellationPending = false;
            StartMatchText = DisplayResources.CancelCreateMatch;
            ThreadPool.QueueUserWorkItem(x => CreateMatch());
            _isCreatingMatch = true;
        }

        /// <summary>
        /// Checks in order and stops at the first failure, whose text becomes the label. For
        /// example, with the CCM connected and equipment selected but no client pairs, it shows the
        /// add-clients text and returns false. When every check passes, it shows the create-match
        /// text.
        /// </summary>
        private bool CanCreateMatch(object arg)
        {
            if (_isCreatingMatch)
            {
                StartMatchText = DisplayResources.CancelCreateMatch;
                return true;
            }
            if (!IsCcmConnected)
            {
                StartMatchText = DisplayResources.MissingCCM;
                return false;
            }
            if (!SelectedShootingGalleryEquipmentViewModel.HasEquipment())
            {
                StartMatchText = DisplayResources.AddShootingGalleryEquipment;
                return false;
            }
            if (!SelectedShootingGalleryClientsViewModel.HasClientEquipmentPairs())
            {
                StartMatchText = DisplayResources.AddShootingGalleryClients;
                return false;
            }
            if (SelectedShootingGalleryClientsViewModel.PairedShootingGalleryEquipmentViewModels.Any(x => x.IsEmpty))
            {
                StartMatchText = DisplayResources.ShootingGalleryClientNotConfigured;
                return false;
            }
            StartMatchText = DisplayResources.CreateMatch;
            return true;
        }

        private bool CanFindDevices(object arg)
        {
            return true;
        }

        /// <summary>
        ///     Creates the match.
        /// </summary>
        private void CreateMatch()
        {
            // Each CancellationPending check returns without clearing _isCreatingMatch, which
            // BeginCreateMatch has already cleared when it cancelled.
            if (CancellationPending)
            {
                return;

            }
            
            // Raises CreatingMatch on the worker thread, before any match state changes.
            OnCreatingMatch();

            // Resets the 10-bit flag, fetches system information (which InfraredBankType needs
            // below), and starts a new session id.
            _has10Bitids = false;
            _systemInformation = _systemInformationService.GetSystemInformation();
            _sessionId += 1;
            // Builds a fresh command queue from this context for server-requested device
            // registration and marks its loadable devices as loading game devices.
            _zigbeeCommandQue = new ZigbeeCommandQueBuilder(this)
                .ForServerRequestDeviceRegistration();

            _zigbeeCommandQue.UpdateLoadableDeviceStatus(HostDeviceLoadingStatus.LoadingGameDevices);

            // Hands the binder the resend loop and the registration handler, which both work
            // against the queue built above.
            EventHubBinder<ClientDeviceRegistration>.Bind(SendPendingDevices, OnClientDeviceRegistration);

            if (CancellationPending)
            {
                return;
            }

            _shootingGalleryService.Find();

            if (CancellationPending)
            {
                return;
            }
            // Lightning equipment is slaved to itself before ids are assigned.
            SelectedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModels.Where(x =>x.DeviceType.Equals(DeviceType.Lightning)).ForEach(
                x => x.SlaveSelf());

            // Ids start at the bank's start id and the counter is shared by pairs and selected
            // equipment, wrapping from 1000 back to 1. Starting at 998 with four 10-bit devices
            // gives 998, 999, 1000 and then 1.
            var teamTimerId = InfraredBankType.ToStartId();

            // Paired equipment is numbered first and always placed on team 0.
            foreach (var pairedShootingGalleryEquipmentViewModel in
                SelectedShootingGalleryClientsViewModel.PairedShootingGalleryEquipmentViewModels)
            {
                if (pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel.DeviceType.CanShoot10Bit())
                {
                    pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel.DeviceId = (uint) teamTimerId;
                    teamTimerId++;
                    if (teamTimerId > 1000)
                    {
                        teamTimerId = 1;
                    }
                    _has10Bitids = true;
                }


                pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel.TeamNumber = 0;
            }

            if (CancellationPending)
            {
                return;
            }

            // Selected equipment continues the same counter, is placed on team 1 and has its score
            // reset to 0.
            foreach (var shootingGalleryEquipmentViewModel in SelectedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModels)
            {
                if (shootingGalleryEquipmentViewModel.DeviceType.CanShoot10Bit())
                {
                    shootingGalleryEquipmentViewModel.DeviceId = (uint) teamTimerId;
                    teamTimerId++;
                    if (teamTimerId > 1000)
                    {
                        teamTimerId = 1;
                    }
                    _has10Bitids = true;
                }
                shootingGalleryEquipmentViewModel.TeamNumber = 1;
                shootingGalleryEquipmentViewModel.Score = 0;
            }

            if (CancellationPending)
            {
                return;
            }

            // Sends a stop-game command for the new session id before the load strategy runs.
            new ServerStopGame(_sessionId).SendRepeated(0, 5);
            bool startGame;
            // The strategy is built from this context and disposed after use; its result alone
            // decides whether to navigate.
            using (var context = StrategyBuilder.BuildForNormalLoad(this, false))
            {
                startGame = context.Execute();
            }

            if (CancellationPending)
            {
                return;
            }

            if (startGame)
            {
                // The match page receives the same selected equipment, service, session id and
                // pairs that were prepared above.
                ShootingGalleryMatchPageViewModel shootingGalleryMatchPageViewModel = new ShootingGalleryMatchPageViewModel(SelectedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModels, _shootingGalleryService, _sessionId, SelectedShootingGalleryClientsViewModel.PairedShootingGalleryEquipmentViewModels);
                var pageNavigationEventArgs = new PageNavigationEventArgs(this, shootingGalleryMatchPageViewModel,
                    PageNavigationFunction.Forward);
                EventHub.Publish(pageNavigationEventArgs);
            }
            // Reached after a load that completed whether or not it succeeded; clearing the flag
            // lets CanCreateMatch restore the normal label.
            _isCreatingMatch = false;
        }

        /// <summary>
        ///     Finds the devices.
        /// </summary>
        /// <param name="obj"></param>
        private void FindDevices(object obj)
        {
            // Runs on the thread pool so the sleeps do not block the caller.
            ThreadPool.QueueUserWorkItem(state =>
            {
                // Locking the command object makes the Idle check and the switch to Initializing
                // one step, so overlapping presses start only one search.
                lock (FindDevicesCommand)
                {
                    if (FindDeviceStatus != FindDeviceStatus.Idle)
                    {
                        return;
                    }
                    FindDeviceStatus = FindDeviceStatus.Initializing;
                }
                if (IsCcmConnected)
                {
                    FindDeviceStatus = FindDeviceStatus.SearchingZigbee;
                    new ServerStatusRequest(false, true, false, true).SendRepeated(100, 3);
                    Thread.Sleep(1000);
                }
                // The shooting gallery search runs whether or not the CCM is connected.
                FindDeviceStatus = FindDeviceStatus.SearchingShootingGallery;
                _shootingGalleryService.Find();
                Thread.Sleep(1000);
                FindDeviceStatus = FindDeviceStatus.Idle;
                // Makes commands re-query CanExecute, which also refreshes StartMatchText through
                // CanCreateMatch.
                RelayCommand.FireCanExecuteChanged();
            });
        }

        /// <summary>
        /// Needs the unassigned collection to exist already. Each saved pair gets a view model, and
        /// any client or equipment id it stores is moved out of the unassigned collection into the
        /// pair. A null id leaves that side of the pair unset.
        /// </summary>
        private IEnumerable<PairedShootingGalleryEquipmentViewModel> GetPairedShootingGalleryEquipmentViewModelsFrom(
            ShootingGalleryTransport shootingGalleryTransport)
        {
            var shootingGalleryEquipments = new List<PairedShootingGalleryEquipmentViewModel>();
            foreach (var shootingGalleryPairView in shootingGalleryTransport.ShootingGalleryPairs)
            {
                var pairedShootingGalleryEquipmentViewModel = new PairedShootingGalleryEquipmentViewModel(this,
                    shootingGalleryPairView);

                if (shootingGalleryPairView.ShootingGalleryClientId != null)
                {
                    var shootingGalleryClient =
                        UnassignedShootingGalleryDevicesViewModel.FindShootingGalleryClientViewModel(
                            shootingGalleryPairView.ShootingGalleryClientId.Value);
                    UnassignedShootingGalleryDevicesViewModel.Remove(shootingGalleryClient);
                    pairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel = shootingGalleryClient;
                }

                if (shootingGalleryPairView.ShootingGalleryEquipmentId != null)
                {
                    var galleryEquipmentViewModel =
                        UnassignedShootingGalleryDevicesViewModel.FindFindShootingGalleryEquipmentViewModel(
                            shootingGalleryPairView.ShootingGalleryEquipmentId.Value);
                    UnassignedShootingGalleryDevicesViewModel.Remove(galleryEquipmentViewModel);
                    pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel = galleryEquipmentViewModel;
                }

                shootingGalleryEquipments.Add(pairedShootingGalleryEquipmentViewModel);
            }

            return shootingGalleryEquipments;
        }

        /// <summary>
        /// Builds one group per equipment group transport, keeping only host device types; CCMS
        /// devices become client view models and all other host types become equipment view models.
        /// </summary>
        private IEnumerable<ShootingGalleryDeviceGroupViewModel> GetShootingGalleryDeviceGroupViewModelsFrom(
            ShootingGalleryTransport shootingGalleryTransport)
        {
            var shootingGalleryDeviceGroupViewModels = new List<ShootingGalleryDeviceGroupViewModel>();

            foreach (var equipmentGroupTransport in shootingGalleryTransport.EquipmentGroupTransports)
            {
                var shootingGalleryDevices = new List<IShootingGalleryDevice>();
                var shootingGalleryDeviceGroupViewModel =
                    new ShootingGalleryDeviceGroupViewModel(equipmentGroupTransport.ArmoryDeviceGroup);
                foreach (var armoryDevice in equipmentGroupTransport.ArmoryDevices.Where(IsHostDevice))
                {
                    IShootingGalleryDevice shootingGalleryDevice;
                    if (armoryDevice.DeviceType.Equals(DeviceType.CCMS))
                    {
                        shootingGalleryDevice = new ShootingGalleryClientViewModel(armoryDevice, this,
                            _shootingGalleryService, EventHub, shootingGalleryDeviceGroupViewModel);
                    }
                    else
                    {
                        shootingGalleryDevice = new ShootingGalleryEquipmentViewModel(armoryDevice,
                            this, EventHub, shootingGalleryDeviceGroupViewModel);
                    }
                    shootingGalleryDevices.Add(shootingGalleryDevice);
                }
                shootingGalleryDeviceGroupViewModel.AddRange(shootingGalleryDevices);
                shootingGalleryDeviceGroupViewModels.Add(shootingGalleryDeviceGroupViewModel);
            }
            return shootingGalleryDeviceGroupViewModels;
        }

        /// <summary>
        /// Each saved selected-equipment id is looked up among unassigned devices and moved into
        /// the selected list, so selected devices do not also show as unassigned.
        /// </summary>
        private IEnumerable<ShootingGalleryEquipmentViewModel> GetShootingGalleryEquipmentViewModelsFrom(
            ShootingGalleryTransport shootingGalleryTransport)
        {
            var shootingGalleryEquipments = new List<ShootingGalleryEquipmentViewModel>();

            foreach (var armoryDevice in shootingGalleryTransport.ShootingGalleryEquipment)
            {
                var shootingGalleryEquipment =
                    UnassignedShootingGalleryDevicesViewModel.FindFindShootingGalleryEquipmentViewModel(armoryDevice.Id);
                UnassignedShootingGalleryDevicesViewModel.Remove(shootingGalleryEquipment);
                shootingGalleryEquipments.Add(shootingGalleryEquipment);
            }

            return shootingGalleryEquipments;
        }

        /// <summary>
        /// Uses the same CCMS-versus-equipment split as the initial group build, for devices that
        /// arrive through armory sync.
        /// </summary>
        private IShootingGalleryDevice MakeShootingGalleryDevice(IArmoryDevice armoryDevice,
            ShootingGalleryDeviceGroupViewModel shootingGalleryDeviceGroupViewModel)
        {
            if (armoryDevice.DeviceType.Equals(DeviceType.CCMS))
            {
                return new ShootingGalleryClientViewModel(armoryDevice, this, _shootingGalleryService, EventHub,
                    shootingGalleryDeviceGroupViewModel);
            }

            return new ShootingGalleryEquipmentViewModel(armoryDevice, this, EventHub,
                shootingGalleryDeviceGroupViewModel);
        }

        /// <summary>
        /// Ignores syncs this view model sent itself. The rest runs on the UI thread because it
        /// changes collections the page shows. Groups are added first, then new or changed host
        /// devices, then deletions.
        /// </summary>
        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs args)
        {
            if (args.Sender == this)
            {
                return;
            }
            UiThread.Invoke(() =>
            {
                if (args.GroupsToAddOrUpdate.Any())
                {
                    UnassignedShootingGalleryDevicesViewModel.AddGroupsIfNotFound(args.GroupsToAddOrUpdate);
                }

                if (args.DevicesToAddOrUpdate.Any())
                {
                    var existingDevices =
                        ShootingGalleryDevices.DistinctByCustom(
                            x => x.Id).ToDictionary(x => x.Id);


                    foreach (var armoryDevice in args.DevicesToAddOrUpdate.Where(IsHostDevice))
                    {
                        IShootingGalleryDevice shootingGalleryDevice;
                        // A device already in any of the three collections is updated in place and
                        // not moved.
                        if (existingDevices.TryGetValue(armoryDevice.Id, out shootingGalleryDevice))
                        {
                            shootingGalleryDevice.UpdateDevice(armoryDevice);
                        }
                        else
                        {
                            // An unknown group id falls back to the group found under the facility
                            // id; the group view model is found or created before the new device
                            // is added to unassigned.
                            var armoryDeviceGroup = _armoryService.GetArmoryDeviceGroup(armoryDevice.ArmoryDeviceGroupId) ?? _armoryService.GetArmoryDeviceGroup(GetFacilityId());
                            var shootingGalleryDeviceGroupViewModel = UnassignedShootingGalleryDevicesViewModel.Find(armoryDeviceGroup.Id) ??
                                                     UnassignedShootingGalleryDevicesViewModel.AddGroupIfNotFound(
                                                         armoryDeviceGroup);
                            shootingGalleryDevice =
                                MakeShootingGalleryDevice(armoryDevice, shootingGalleryDeviceGroupViewModel);
                            AddShootingGalleryDeviceToUnassigned(shootingGalleryDevice, armoryDeviceGroup);
                        }
                    }
                }

                // Each deleted id goes through RemoveDevice, which searches all three collections.
                args.DevicesToDelete.ForEach(RemoveDevice);
            });
        }

        private void OnCcmConnectionChangedEventArgs(CCMConnectionChangedEventArgs obj)
        {
            IsCcmConnected = obj.IsConnected;
        }

        /// <summary>
        /// Ignored after cancellation or when the source address does not match equipment in the
        /// queue. A match has its slave devices updated and is marked successful. Once every queued
        /// device has succeeded, the waiting resend loop is released.
        /// </summary>
        private void OnClientDeviceRegistration(ClientDeviceRegistration clientDeviceRegistration)
        {
            if (CancellationPending)
            {
                return;
            }
            var shootingGalleryEquipmentViewModel =
                _zigbeeCommandQue.FindLoadableDevice(clientDeviceRegistration.SourceAddress) as
                    ShootingGalleryEquipmentViewModel;

            if (shootingGalleryEquipmentViewModel == null)
            {
                return;
            }
            shootingGalleryEquipmentViewModel.UpdateSlaveDevices(clientDeviceRegistration.SlaveDevices);
            shootingGalleryEquipmentViewModel.Status = HostDeviceLoadingStatus.LoadingGameDevicesSuccess;
            if (_zigbeeCommandQue.AllCommandsHaveStatus(HostDeviceLoadingStatus.LoadingGameDevicesSuccess))
            {
                _successAutoReset.Set();
            }
        }

        private void OnCreatingMatch()
        {
            var handler = CreatingMatch;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Tries the unassigned clients first; paired clients are updated only if no unassigned
        /// client took the response.
        /// </summary>
        private void OnShootingGalleryClientResponse(ShootingGalleryClientResponse obj)
        {
            var updateIpAddress = UnassignedShootingGalleryDevicesViewModel.UpdateIpAddress(obj);
            if (updateIpAddress)
            {
                return;
            }
            updateIpAddress = SelectedShootingGalleryClientsViewModel.UpdateIpAddress(obj);
        }

        /// <summary>
        ///     Removes the device.
        /// </summary>
        /// <param name="armoryDeviceId">The armory device id.</param>
        private void RemoveDevice(Guid armoryDeviceId)
        {
            if (UnassignedShootingGalleryDevicesViewModel.Remove(armoryDeviceId))
            {
                return;
            }

            if (SelectedShootingGalleryEquipmentViewModel.Remove(armoryDeviceId))
            {
                return;
            }
            PairedShootingGalleryEquipmentViewModel pariedGalleryEquipmentViewModel;
            if (!SelectedShootingGalleryClientsViewModel.Remove(armoryDeviceId, out pariedGalleryEquipmentViewModel))
            {
                return;
            }
            RemoveFromPairedDevicesIfEmpty(pariedGalleryEquipmentViewModel);
        }

        /// <summary>
        ///     Sends the pending devices.
        /// </summary>
        private void SendPendingDevices()
        {
            while (!CancellationPending && !_zigbeeCommandQue.AllCommandsHaveStatus(HostDeviceLoadingStatus.LoadingGameDevicesSuccess))
            {
                _zigbeeCommandQue.SendCommandsForDevicesWithLoadingStatus(HostDeviceLoadingStatus.LoadingGameDevices, 25);
                _successAutoReset.WaitOne(MaxWaitMilliseconds);
            }
        }

        /// <summary>
        ///     Setups this instance.
        /// </summary>
        private void Setup()
        {
            StartMatchText = DisplayResources.Initializing;

            var shootingGalleryTransport = _armoryService.GetShootingGalleryTransport(GetFacilityId());

            var shootingGalleryDeviceGroupViewModels = GetShootingGalleryDeviceGroupViewModelsFrom(
                shootingGalleryTransport);

            UnassignedShootingGalleryDevicesViewModel = new UnassignedShootingGalleryDevicesViewModel(this,
                shootingGalleryDeviceGroupViewModels);

            var shootingGalleryPairs = GetPairedShootingGalleryEquipmentViewModelsFrom(shootingGalleryTransport);

            SelectedShootingGalleryClientsViewModel = new SelectedShootingGalleryClientsViewModel(this,
                shootingGalleryPairs);

            var shootingGalleryEquipments = GetShootingGalleryEquipmentViewModelsFrom(shootingGalleryTransport);

            SelectedShootingGalleryEquipmentViewModel = new SelectedShootingGalleryEquipmentViewModel(this,
                shootingGalleryEquipments);

            CreateMatchCommand = new RelayCommand(BeginCreateMatch, CanCreateMatch);

            EventHub.Subscribe<CCMConnectionChangedEventArgs>(OnCcmConnectionChangedEventArgs);
            EventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
            EventHub.Subscribe<ShootingGalleryClientResponse>(OnShootingGalleryClientResponse);
        }
    }
}
