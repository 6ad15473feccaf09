/*
 * Holds one queued or history mission setup and drives its match from load to stop. LoadMatch
 * clears the state flags on the calling thread, then a thread-pool worker advances the shared
 * static session number, prepares the team devices, and runs the load strategy through
 * MatchSetupPageViewModelContext. On success it creates a target score page or a standard match
 * page on the UI thread. The IsLoadingMatch, IsMatchLoaded, IsMatchActive and IsMatchComplete
 * flags feed the Can* properties that gate the commands and team assignments. SetupSubscriptions
 * links this setup to another active setup so a second load stays blocked while that one is loaded
 * or running, and the assignment methods keep the mission's own copies of armory groups and
 * devices in step with armory changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Enums;
using TalroDor.Common.Extensions;
using TalroDor.Common.Helpers;
using TalroDor.Common.Services;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Mobile.Common.Data;
using GameMode = TalroDor.Data.GameMode;
using Match = TalroDor.Data.Match;
using MissionCardGroup = TalroDor.Mobile.Common.Data.MissionCardGroup;
using TargetMatchLevel = TalroDor.Common.Enums.TargetMatchLevel;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// One mission in the play page's queue or history: the chosen mission with its team
    /// assignments, the session it belongs to, and the load, start and stop of the match on the
    /// devices. Loading runs the normal load strategy through MatchSetupPageViewModelContext and,
    /// once the devices are loaded, creates the match page (or the target score page for target
    /// missions).
    /// </summary>
    public class MatchSetupViewModel : IcePageViewModel<MatchSetupViewModel>
    {
        /// <summary>
        /// Each service is resolved from the container once per instance, when the field
        /// initialisers run.
        /// </summary>
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();
        private readonly ISystemInformationService _systemInformationService = Container.GetObject<ISystemInformationService>();
        private readonly IArmoryService _armoryService = Container.GetObject<IArmoryService>();
        private readonly ILicenseProvider _licenseProvider = Container.GetObject<ILicenseProvider>();

        /// <summary>
        /// Set only by Builder.ForPreLoadedDefault and copied by Clone; while null, MatchType is
        /// derived from the game play's category.
        /// </summary>
        private MatchType? _matchType;
        /// <summary>
        /// Taken from system information and stamped onto every team device at the start of each
        /// load.
        /// </summary>
        private GunOutputMode _gunOutputMode;
        /// <summary>
        /// Created on the first EnableDevicePinger call and stopped again by DisableDevicePinger or
        /// Dispose.
        /// </summary>
        private DevicePinger _devicePinger;
        /// <summary>
        /// The other setup whose loaded or running state blocks loading this one. It is never this
        /// instance and is dropped once that setup is neither loaded nor active.
        /// </summary>
        private MatchSetupViewModel _activeMatch;

        // The alternate window shows a loaded match's setup (its rules) as a page until the match starts.
        private MatchSetupViewModel(MatchSetupMode matchSetupMode, GamePlayItemViewModel selectedGamePlay, FacilitySessionViewModel selectedSession)
            : base(string.Empty, PelbeNo.Windows.Enums.IcePageType.MatchSetup)
        {
            SelectedMatchSetupMode = matchSetupMode;
            SelectedGamePlay = selectedGamePlay;
            SelectedSession = selectedSession;
            CreatedDateTime = DateTime.Now;
            ShowRules = true;
            MatchSetupPageViewModelContext = new MatchSetupPageViewModelContext(this);
            // A true parameter on the load command means cancel, so CanLoadMatch also receives the
            // parameter.
            LoadMatchCommand = new RelayCommand(LoadMatch, p => CanLoadMatch(p));
            StartMatchCommand = new RelayCommand(StartMatch, CanStartMatch);
            StopMatchCommand = new RelayCommand(StopMatch);
            // Takes the infrared bank, gun output mode and extra device count from current system
            // information; a null result leaves the defaults.
            UpdateSystemInformationSettings(_systemInformationService.GetSystemInformation());
        }

        #region Properties

        /// <summary>
        /// The session number of the match last loaded. Every load takes the next number, so the
        /// devices can tell the new match from the previous one.
        /// </summary>
        public static short MatchSessionId { get; private set; }

        public MatchSetupMode SelectedMatchSetupMode { get => GetValue(c => c.SelectedMatchSetupMode); set => SetValue(c => c.SelectedMatchSetupMode, value); }

        public GamePlayItemViewModel SelectedGamePlay { get => GetValue(c => c.SelectedGamePlay); set => SetValue(c => c.SelectedGamePlay, value); }

        public FacilitySessionViewModel SelectedSession { get => GetValue(c => c.SelectedSession); set => SetValue(c => c.SelectedSession, value); }

        public GameModeViewModel SelectedMission
        {
            get => GetValue(c => c.SelectedMission);
            // A new mission also raises change notices for every property derived from it, so the
            // bindings refresh.
            set => SetValue(c => c.SelectedMission, value, c => c.GameModeType, c => c.WinningMode, c => c.CanSwapTeams, c => c.CanAutoAssign, c => c.CanReset);
        }

        public Guid MatchId { get => GetValue(c => c.MatchId); set => SetValue(c => c.MatchId, value); }

        public DateTime CreatedDateTime { get => GetValue(c => c.CreatedDateTime); set => SetValue(c => c.CreatedDateTime, value); }

        public TimeSpan ActualDuration { get => GetValue(c => c.ActualDuration); set => SetValue(c => c.ActualDuration, value); }

        public Guid? MissionCardId { get => GetValue(c => c.MissionCardId); set => SetValue(c => c.MissionCardId, value); }

        public Guid? MissionCardGroupId { get => GetValue(c => c.MissionCardGroupId); set => SetValue(c => c.MissionCardGroupId, value); }

        /// <summary>
        /// A training game play is always a training match; otherwise the category's match type for
        /// the mode, unless the builder gave one.
        /// </summary>
        public MatchType MatchType => _matchType ?? (SelectedGamePlay?.Category ?? GameModeCategory.Team).ToMatchType(IsRanked);

        /// <summary>
        /// Online is the ranked mode.
        /// </summary>
        public bool IsRanked => SelectedMatchSetupMode == MatchSetupMode.Online;

        public InfraredBankType InfraredBankType { get => GetValue(c => c.InfraredBankType); set => SetValue(c => c.InfraredBankType, value); }

        /// <summary>
        /// With no mission selected, Playsets is reported.
        /// </summary>
        public GameModeType GameModeType => SelectedMission?.GameModeType ?? GameModeType.Playsets;

        public WinningMode WinningMode => SelectedMission?.WinningMode ?? default(WinningMode);

        public MatchSetupPageViewModelContext MatchSetupPageViewModelContext { get; private set; }

        public MatchStandardPageViewModel MatchStandardPageViewModel { get => GetValue(c => c.MatchStandardPageViewModel); set => SetValue(c => c.MatchStandardPageViewModel, value); }

        public TargetScorePageViewModel TargetScorePageViewModel { get => GetValue(c => c.TargetScorePageViewModel); set => SetValue(c => c.TargetScorePageViewModel, value); }

        public BaseTargetMatchViewModel TargetMatch { get => GetValue(c => c.TargetMatch); set => SetValue(c => c.TargetMatch, value); }

        public ICommand LoadMatchCommand { get; }

        public ICommand StartMatchCommand { get; }

        public ICommand StopMatchCommand { get; }

        public bool IsSelected { get => GetValue(c => c.IsSelected); set => SetValue(c => c.IsSelected, value); }

        public bool IsFirstPosition { get => GetValue(c => c.IsFirstPosition); set => SetValue(c => c.IsFirstPosition, value); }

        public bool IsLastPosition { get => GetValue(c => c.IsLastPosition); set => SetValue(c => c.IsLastPosition, value); }

        /// <summary>Position in the play page's queue (0 is first).</summary>
        public int Order { get => GetValue(c => c.Order); set => SetValue(c => c.Order, value); }

        public bool IsLoadingMatch
        {
            get => GetValue(c => c.IsLoadingMatch);
            // Each state flag re-raises the derived Can* properties, because the load, swap, reset
            // and auto-assign buttons all depend on the state.
            set => SetValue(c => c.IsLoadingMatch, value, c => c.CanCreateOrCancelMatch, c => c.CanAutoAssign, c => c.CanReset, c => c.CanSwapTeams);
        }

        public bool IsMatchLoaded
        {
            get => GetValue(c => c.IsMatchLoaded);
            set => SetValue(c => c.IsMatchLoaded, value, c => c.IsMatchActiveOrCompleteOrLoaded, c => c.CanCreateOrCancelMatch, c => c.CanAutoAssign, c => c.CanReset, c => c.CanSwapTeams);
        }

        public bool IsMatchActive
        {
            get => GetValue(c => c.IsMatchActive);
            set => SetValue(c => c.IsMatchActive, value, c => c.IsMatchActiveOrCompleteOrLoaded, c => c.CanCreateOrCancelMatch, c => c.CanAutoAssign, c => c.CanReset, c => c.CanSwapTeams);
        }

        public bool IsMatchComplete
        {
            get => GetValue(c => c.IsMatchComplete);
            // Completing a match also raises HasCompleted, which depends on it.
            set => SetValue(c => c.IsMatchComplete, value, c => c.HasCompleted, c => c.IsMatchActiveOrCompleteOrLoaded, c => c.CanCreateOrCancelMatch, c => c.CanAutoAssign, c => c.CanReset, c => c.CanSwapTeams);
        }

        /// <summary>
        /// An entry of the mission history, or a queued match that has been played.
        /// </summary>
        public bool HasCompleted => IsMatchComplete || IsHistory;

        public bool IsMatchActiveOrCompleteOrLoaded => IsMatchActive || IsMatchComplete || IsMatchLoaded;

        /// <summary>
        /// A match can be loaded while nothing runs, and cancelled while it loads.
        /// </summary>
        public bool CanCreateOrCancelMatch => IsLoadingMatch || !IsMatchActiveOrCompleteOrLoaded;

        public bool ShowRules
        {
            get => GetValue(c => c.ShowRules);
            set
            {
                SetValue(c => c.ShowRules, value);
                // After the value is stored, the standard match page (when one exists) is notified
                // that its parent changed.
                MatchStandardPageViewModel?.OnParentPropertyChanged();
            }
        }

        public bool CancelLiveLoad { get => GetValue(c => c.CancelLiveLoad); set => SetValue(c => c.CancelLiveLoad, value); }

        public bool CancelSwapPlayer { get => GetValue(c => c.CancelSwapPlayer); set => SetValue(c => c.CancelSwapPlayer, value); }

        /// <summary>
        /// Set by a cancel request while the worker runs; the worker checks it after the strategy
        /// and clears it when the load ends.
        /// </summary>
        public bool CancellationPending { get => GetValue(c => c.CancellationPending); set => SetValue(c => c.CancellationPending, value); }

        /// <summary>
        /// Recounted at the end of every load from the team devices that report an error.
        /// </summary>
        public int DeviceErrorCount { get => GetValue(c => c.DeviceErrorCount); set => SetValue(c => c.DeviceErrorCount, value, c => c.ShowErrors); }

        /// <summary>
        /// Set when the last load failed or left devices in error.
        /// </summary>
        public bool ShowErrors => DeviceErrorCount > 0 || LoadFailed;

        public bool LoadFailed { get => GetValue(c => c.LoadFailed); set => SetValue(c => c.LoadFailed, value, c => c.ShowErrors); }

        public bool CcmConnected { get => GetValue(c => c.CcmConnected); set => SetValue(c => c.CcmConnected, value); }

        public bool CanSwapTeams => SelectedMission != null && !IsLoadingMatch && !IsMatchActiveOrCompleteOrLoaded;

        /// <summary>
        /// Auto-assign also needs at least one unassigned device to place.
        /// </summary>
        public bool CanAutoAssign => SelectedMission != null && !IsLoadingMatch && !IsMatchActiveOrCompleteOrLoaded && SelectedMission.UnassignedHostDevices.Any();

        public bool CanReset => SelectedMission != null && !IsLoadingMatch && !IsMatchActiveOrCompleteOrLoaded;

        /// <summary>
        /// The devices of every team role; these are the devices a load sends the game to.
        /// </summary>
        public IEnumerable<HostDeviceViewModel> TeamHostDevices => SelectedMission?.Teams.SelectMany(x => x.AllHostDevices) ?? Enumerable.Empty<HostDeviceViewModel>();

        public IEnumerable<HostDeviceViewModel> AllHostDeviceViewModels => SelectedMission?.AllUnassignedAndAssignedHostDevices ?? Enumerable.Empty<HostDeviceViewModel>();

        /// <summary>
        /// Set only by Builder.ForHistory; it makes HasCompleted true, so SaveDirtyMission never
        /// writes a history entry.
        /// </summary>
        private bool IsHistory { get; set; }

        /// <summary>
        /// Respawn pods get the game only when the mission has a respawn role with devices in it.
        /// </summary>
        private bool HasRespawnDevices => SelectedMission.AllGameModeTeamRoles.Any(x => x.HostDeviceTypes.HasFlag(HostDeviceTypes.RespawnDevice) && x.HostDevices.Any());

        /// <summary>
        /// The standard page seen as its base type; StartMatch, CanStartMatch and StopMatch use its
        /// commands.
        /// </summary>
        private MatchPageViewModel MatchPage => MatchStandardPageViewModel;

        #endregion

        #region Match

        /// <summary>
        /// The stored form of this setup. The first argument is the queue order; clearTeamSelections
        /// makes it a new record, with its own id.
        /// </summary>
        public Match ToMatch(int numRounds, bool clearTeamSelections = false)
        {
            // The game play's category takes precedence over the mission's own, and the session id
            // and time are null when no session is selected.
            return SelectedMission.ToMatch(SelectedMatchSetupMode, SelectedGamePlay?.Category ?? SelectedMission.Category, SelectedSession?.FacilitySessionId,
                SelectedSession?.DateTimeUtc, numRounds, MatchId, clearTeamSelections, MissionCardId, MissionCardGroupId);
        }

        public MatchSetupViewModel Clone()
        {
            // Copies the selections, the match type, the card ids, the rules flag and a clone of
            // the mission. MatchId, state flags and pages are not copied, so the copy starts
            // unloaded with a fresh CreatedDateTime.
            var clone = new MatchSetupViewModel(SelectedMatchSetupMode, SelectedGamePlay, SelectedSession)
            {
                _matchType = _matchType,
                SelectedMission = SelectedMission.Clone(),
                MissionCardId = MissionCardId,
                MissionCardGroupId = MissionCardGroupId,
                ShowRules = ShowRules
            };
            // The constructor already set this from current system information; it is overwritten
            // with the source's value so the copy loads the same extra device count.
            clone.MatchSetupPageViewModelContext.AdditionalHostDevicesPerRole = MatchSetupPageViewModelContext.AdditionalHostDevicesPerRole;
            return clone;
        }

        /// <summary>
        /// Saves the mission's changes when it has any.
        /// </summary>
        public void SaveDirtyMission(int order)
        {
            // Completed or history setups are never written back, and a clean mission needs no
            // write.
            if (SelectedMission == null || !SelectedMission.IsDirty || HasCompleted) return;

            Container.GetObject<IMatchService>().UpdateMatch(ToMatch(order), true);
            // Cleared only after UpdateMatch returns, so an update that throws leaves the mission
            // marked dirty.
            SelectedMission.IsDirty = false;
        }

        public void UpdateSystemInformationSettings(SystemInformation systemInformation)
        {
            if (systemInformation == null) return;

            InfraredBankType = systemInformation.InfraredBankType;
            _gunOutputMode = systemInformation.SelectedGunOutputMode;
            // The extra device count goes to the load context, which uses it per role when
            // loading.
            MatchSetupPageViewModelContext.AdditionalHostDevicesPerRole = systemInformation.ExtraDeviceLoadCount;
        }

        public void SetupGunOutputMode(HostDeviceViewModel hostDevice)
        {
            hostDevice.GunOutputMode = _gunOutputMode;
        }

        /// <summary>
        /// Follows the CCM connection and the match that is loaded or running elsewhere in the
        /// queue: a second match cannot be loaded while it is.
        /// </summary>
        public void SetupSubscriptions(MatchSetupViewModel activeMatch)
        {
            // Removing before adding keeps a single handler when this runs again, e.g. from Build
            // and later from PageLoaded.
            SerialCommandCenterModuleManager.Instance.CommunicatorsUpdated -= OnCommunicatorsUpdated;
            SerialCommandCenterModuleManager.Instance.CommunicatorsUpdated += OnCommunicatorsUpdated;
            CcmConnected = SerialCommandCenterModuleManager.Instance.HasConnectedCcms;

            if (_activeMatch != null) _activeMatch.PropertyChanged -= OnActiveMatchPropertyChanged;
            // A setup never watches itself; otherwise its own load would block CanLoadMatch.
            _activeMatch = activeMatch != this ? activeMatch : null;
            if (_activeMatch != null) _activeMatch.PropertyChanged += OnActiveMatchPropertyChanged;
        }

        private void OnCommunicatorsUpdated(object sender, CcmsChangedEventArgs args)
        {
            CcmConnected = args.HasConnectedCcms;
        }

        private void OnActiveMatchPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to the loaded or active flags matter for whether the other setup blocks
            // this one.
            if (e.PropertyName != nameof(IsMatchLoaded) && e.PropertyName != nameof(IsMatchActive)) return;

            // Once the other setup is neither loaded nor active it no longer blocks, so the link
            // is dropped for good.
            if (!_activeMatch.IsMatchLoaded && !_activeMatch.IsMatchActive)
            {
                _activeMatch.PropertyChanged -= OnActiveMatchPropertyChanged;
                _activeMatch = null;
            }

            // Prompts the command bindings to re-query whether loading is allowed.
            OnPropertyChanged(c => c.CanCreateOrCancelMatch);
        }

        private bool CanLoadMatch(object cancel)
        {
            // With a true parameter this is the cancel button, which is enabled only while a load
            // runs.
            if (cancel is bool && (bool)cancel) return IsLoadingMatch;

            // Loading needs a mission, at least one team device, no load or match on this setup,
            // and no other setup that is loaded or running.
            return SelectedMission != null && !IsLoadingMatch && !IsMatchActiveOrCompleteOrLoaded && TeamHostDevices.Any()
                   && (_activeMatch == null || (!_activeMatch.IsMatchLoaded && !_activeMatch.IsMatchActive));
        }

        /// <summary>
        /// Passing true cancels a load under way. Otherwise the load runs on a worker thread: the
        /// match takes the next session number, the game goes to the devices, and the match page
        /// is made once every link of the strategy has succeeded.
        /// </summary>
        private void LoadMatch(object cancel)
        {
            if (cancel is bool && (bool)cancel)
            {
                CancellationPending = true;
                return;
            }

            // A second request while a load is under way is ignored.
            if (IsLoadingMatch) return;

            // The flags change on the calling thread before the worker is queued, so the bindings
            // and CanLoadMatch see the load at once.
            IsLoadingMatch = true;
            CancellationPending = false;
            LoadFailed = false;
            _eventHub.Publish(new MatchLoadStartedEventArgs(this));

            ThreadPool.QueueUserWorkItem(_ =>
            {
                var loaded = false;
                try
                {
                    // Wraps the number within 1 to short.MaxValue so it never turns negative: 0
                    // becomes 1, 5 becomes 6, and 32767 becomes 32767 % 32767 + 1 = 1.
                    MatchSessionId = (short)(MatchSessionId % short.MaxValue + 1);
                    // Team ids, damage and health, each device's gun output mode, and the
                    // context's load state are all prepared before the strategy is built and run.
                    SelectedMission.UpdateTeamIdsWeaponDamageAndHealth();
                    TeamHostDevices.ForEach(SetupGunOutputMode);
                    MatchSetupPageViewModelContext.SetupNewLoad();

                    // The loader is disposed whether it succeeds or throws. A cancel requested
                    // during Execute turns success into failure, so no page is made.
                    using (var loader = StrategyFactory.BuildForNormalLoad(MatchSetupPageViewModelContext, true, HasRespawnDevices))
                    {
                        loaded = loader.Execute() && !CancellationPending;
                    }

                    if (loaded)
                    {
                        // Pages are bound to the view, so they are created on the UI thread.
                        UiThread.Invoke(() =>
                        {
                            if (SelectedMission.Category == GameModeCategory.Targets)
                            {
                                // The target score page is kept across loads, and only its
                                // selected match is replaced with a new target match for this
                                // setup.
                                TargetScorePageViewModel = TargetScorePageViewModel ?? new TargetScorePageViewModel();
                                TargetMatch = BaseTargetMatchViewModel.Create(this);
                                TargetScorePageViewModel.SelectedMatch = TargetMatch;
                            }
                            else
                            {
                                // The previous standard page is disposed before it is replaced;
                                // mobile mode is passed to the new page as a flag.
                                MatchStandardPageViewModel?.Dispose();
                                MatchStandardPageViewModel = new MatchStandardPageViewModel(this, SelectedMatchSetupMode == MatchSetupMode.Mobile);
                            }
                        });
                    }
                }
                catch (Exception)
                {
                    // Any exception from preparation, the strategy or page creation counts as a
                    // failed load and is not rethrown.
                    loaded = false;
                }
                finally
                {
                    // Runs after success, failure, cancel or exception, so the loading flag is
                    // always cleared.
                    DeviceErrorCount = TeamHostDevices.Count(x => x.HasError);
                    LoadFailed = !loaded && !CancellationPending;
                    CancellationPending = false;
                    IsLoadingMatch = false;
                    IsMatchLoaded = loaded;
                    // The completion events go out only after every flag is set. Mobile setups get
                    // an extra event, and only when the load succeeded.
                    _eventHub.Publish(new MatchLoadCompletedEventArgs(this));
                    if (loaded && SelectedMatchSetupMode == MatchSetupMode.Mobile) _eventHub.Publish(new MobileMatchLoadedEventArgs(this));
                }
            });
        }

        private bool CanStartMatch(object parameter)
        {
            // Target matches can start once loaded and not yet running; standard matches defer to
            // their page's command, which gives false when no page exists.
            return TargetMatch != null ? IsMatchLoaded && !IsMatchActive : MatchPage?.StartMatchCommand.CanExecute(parameter) == true;
        }

        private void StartMatch(object parameter)
        {
            // Starting goes to whichever match object the last load created.
            if (TargetMatch != null) TargetMatch.StartMatch();
            else MatchPage?.StartMatchCommand.Execute(parameter);
        }

        /// <summary>
        /// Stops the match through its page. With no page (a setup that high volume play runs) the
        /// devices of the session are stopped directly.
        /// </summary>
        private void StopMatch(object parameter)
        {
            if (TargetMatch != null)
            {
                TargetMatch.StopMatch(false);
            }
            else if (MatchPage != null)
            {
                MatchPage.StopMatchCommand.Execute(parameter);
            }
            else
            {
                // Stops by the current static session number, which belongs to the last match
                // loaded by any setup, then clears this setup's loaded and active flags itself.
                new ServerStopGame(MatchSessionId).Send();
                IsMatchActive = false;
                IsMatchLoaded = false;
            }
        }

        public void ReloadHostDevice(HostDeviceViewModel hostDevice)
        {
            // The context is updated for the device first, then the device reloads with it; the
            // active flag tells the device whether the match is already running.
            MatchSetupPageViewModelContext.ReloadDevice(hostDevice);
            hostDevice.ReloadMatchAndStart(MatchSetupPageViewModelContext, IsMatchActive);
        }

        public void UploadMobileMatchResult(List<MatchWinnerOptionTransportModel> selectedWinners, bool performUpload)
        {
            MatchStandardPageViewModel?.UploadMobileMatchResult(selectedWinners, performUpload);
        }

        public void EnableDevicePinger()
        {
            if (_devicePinger == null)
            {
                // The facility id is read once, when the pinger is created, and captured for its
                // armory lookups; the host device list is rebuilt on each call of the delegate.
                var facilityId = _licenseProvider.GetCustomer().FacilityId;
                _devicePinger = new DevicePinger(() => AllHostDeviceViewModels.ToList(), () => _armoryService.GetArmoryDevices(facilityId).ToList());
            }

            // Repeated calls reuse the same pinger and start it only if it is stopped.
            if (!_devicePinger.IsStarted) _devicePinger.Start();
        }

        public void DisableDevicePinger()
        {
            if (_devicePinger?.IsStarted == true) _devicePinger.Stop();
        }

        public override void PageLoaded()
        {
            base.PageLoaded();
            // PageUnloaded removed the CCM handler, so it is attached again here, and the current
            // active-match link is kept.
            SetupSubscriptions(_activeMatch);
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();
            // Only the CCM handler is removed here; the active-match link stays until Dispose.
            SerialCommandCenterModuleManager.Instance.CommunicatorsUpdated -= OnCommunicatorsUpdated;
        }

        #endregion

        #region Assignments

        public void ResetAssignments(IEnumerable<HostDeviceGroupViewModel> availableHostDeviceGroups)
        {
            // Does nothing when no mission is selected.
            SelectedMission?.ResetAndCloneAssignments(availableHostDeviceGroups);
        }

        public void ClearAndAddUnassignedHostDeviceGroupsClone(IEnumerable<HostDeviceGroupViewModel> availableHostDeviceGroups)
        {
            // Each group is cloned, so the mission edits only its own copies.
            SelectedMission?.ClearAndAddHostDeviceGroups(availableHostDeviceGroups.Select(x => x.Clone()).ToList());
        }

        // The armory changed while the page is open: each queued or history mission keeps its own
        // copies of the groups and devices, so it takes the change on its copies.
        public void AddHostDeviceGroup(HostDeviceGroupViewModel hostDeviceGroup) => SelectedMission?.AddGroup(hostDeviceGroup);

        /// <summary>
        /// Updates the mission's copy of the group when one exists; otherwise adds the group as
        /// new.
        /// </summary>
        public void UpdateOrAddGroup(HostDeviceGroupViewModel hostDeviceGroup)
        {
            var group = SelectedMission?.UnassignedHostDeviceGroups.FirstOrDefault(x => x.Id == hostDeviceGroup.Id);
            if (group != null) group.UpdateDetails(hostDeviceGroup);
            else AddHostDeviceGroup(hostDeviceGroup);
        }

        public void AddHostDevice(HostDeviceViewModel hostDevice)
        {
            var group = SelectedMission?.UnassignedHostDeviceGroups.FirstOrDefault(x => x.Id == hostDevice.ArmoryDeviceGroupId);
            // Ignored when the mission has no copy of the device's group, or when the device is
            // already present, assigned or not, so the same device is never added twice.
            if (group == null || SelectedMission.AllUnassignedAndAssignedHostDevices.Any(x => x.Id == hostDevice.Id)) return;

            // The mission keeps its own copy, linked to the mission's group.
            var copy = hostDevice.Clone();
            group.HostDevices.AddOnUi(copy);
            copy.UpdateGroupDetails(group);
        }

        public void UpdateOrAddHostDevice(ArmoryDevice armoryDevice)
        {
            // A device the mission does not know yet is added through AddHostDevice, which also
            // needs its group to be present.
            var hostDevice = SelectedMission?.AllUnassignedAndAssignedHostDevices.FirstOrDefault(x => x.Id == armoryDevice.Id);
            if (hostDevice == null)
            {
                AddHostDevice(new HostDeviceViewModel(armoryDevice));
                return;
            }

            // An unassigned device whose group changed moves to the mission's copy of the new group.
            var oldGroup = SelectedMission.UnassignedHostDeviceGroups.FirstOrDefault(x => x.HostDevices.Contains(hostDevice));
            hostDevice.UpdateDetails(armoryDevice, true);
            // After the detail update, assigned devices (which sit in no unassigned group) and
            // devices whose group did not change stay where they are.
            if (oldGroup == null || oldGroup.Id == armoryDevice.ArmoryDeviceGroupId) return;

            oldGroup.HostDevices.RemoveOnUi(hostDevice);
            var newGroup = SelectedMission.UnassignedHostDeviceGroups.FirstOrDefault(x => x.Id == armoryDevice.ArmoryDeviceGroupId);
            // If the mission has no copy of the new group, the device is left in no unassigned
            // group.
            if (newGroup == null) return;
            newGroup.HostDevices.AddOnUi(hostDevice);
            hostDevice.UpdateGroupDetails(newGroup);
        }

        public void RemoveHostDevice(Guid hostDeviceId)
        {
            // An unknown id does nothing.
            var hostDevice = SelectedMission?.AllUnassignedAndAssignedHostDevices.FirstOrDefault(x => x.Id == hostDeviceId);
            if (hostDevice == null) return;

            // The device leaves whichever unassigned group holds it and, if assigned, its role.
            SelectedMission.UnassignedHostDeviceGroups.FirstOrDefault(x => x.HostDevices.Contains(hostDevice))?.HostDevices.RemoveOnUi(hostDevice);
            if (hostDevice.HasRole) hostDevice.RemoveFromRole();
        }

        public void RemoveGroup(Guid groupId)
        {
            // Only groups among the mission's unassigned groups are removed.
            var group = SelectedMission?.UnassignedHostDeviceGroups.FirstOrDefault(x => x.Id == groupId);
            if (group != null) SelectedMission.RemoveGroup(group);
        }

        /// <summary>
        /// Puts every unassigned device in a role that takes it and has room, always the role with
        /// the fewest devices, so the teams fill evenly.
        /// </summary>
        public void AutoAssign()
        {
            // This also covers a missing mission, a load or match in progress, or no unassigned
            // devices.
            if (!CanAutoAssign) return;

            // The groups and devices are copied with ToList first, because the loop removes
            // devices from the collections it walks.
            foreach (var group in SelectedMission.UnassignedHostDeviceGroups.ToList())
            {
                foreach (var hostDevice in group.HostDevices.ToList())
                {
                    // For example, if two matching roles with room hold 2 and 1 devices, the
                    // device goes to the one with 1; on a tie the first role in order wins, since
                    // OrderBy keeps the original order.
                    var role = SelectedMission.AllGameModeTeamRoles
                        .Where(x => !x.IsFull && x.IsHostDeviceMatch(hostDevice))
                        .OrderBy(x => x.HostDevices.Count)
                        .FirstOrDefault();
                    // A device that no role accepts stays unassigned.
                    if (role == null) continue;

                    group.HostDevices.RemoveOnUi(hostDevice);
                    role.AddHostDevice(hostDevice);
                }
            }

            // The mission is marked dirty even if no device moved.
            SelectedMission.IsDirty = true;
            // CanAutoAssign is raised because fewer unassigned devices may remain.
            OnPropertyChanged(c => c.CanAutoAssign);
        }

        #endregion

        #region Targets

        public List<HostDeviceViewModel> GetTargetsOutOfGame()
        {
            // Target-type devices left unassigned; the list is empty when no mission is selected.
            return SelectedMission?.UnassignedHostDevices.Where(x => x.TargetType.HasValue).ToList() ?? new List<HostDeviceViewModel>();
        }

        public TargetViewModel[] GetTargets()
        {
            var facilityId = _licenseProvider.GetCustomer().FacilityId;
            // Team target devices are ordered by TargetOrder; those not found in the armory for
            // this facility are dropped.
            return TeamHostDevices.Where(x => x.TargetType.HasValue)
                .OrderBy(x => x.TargetOrder)
                .Select(x => _armoryService.GetArmoryDevice(x.Id, facilityId))
                .Where(x => x != null)
                .Select(x => TargetViewModel.Factory(x, null))
                .ToArray();
        }

        public string GetPlayerName() => SelectedMission?.Teams.FirstOrDefault()?.PlayerName;

        /// <summary>
        /// Target matches take their player and level from the first team; the level falls back to
        /// Level1 when there is no team or mission.
        /// </summary>
        public TargetMatchLevel GetTargetMatchLevel() => SelectedMission?.Teams.FirstOrDefault()?.TargetMatchLevel ?? TargetMatchLevel.Level1;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops the pinger, drops the CCM handler and unhooks from the other setup, so
                // that setup's event no longer refers to this one.
                DisableDevicePinger();
                PageUnloaded();
                if (_activeMatch != null) _activeMatch.PropertyChanged -= OnActiveMatchPropertyChanged;
                _activeMatch = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a setup for one of the play page's uses: the default mission, a mission picked
        /// from the list, a stored queued match, a history entry, or a phone's pre-loaded mission.
        /// </summary>
        public class Builder
        {
            private readonly MatchSetupViewModel _matchSetup;
            /// <summary>
            /// Passed to SetupSubscriptions when Build runs, since the constructor wires no
            /// subscriptions.
            /// </summary>
            private MatchSetupViewModel _activeMatch;

            public Builder(MatchSetupMode matchSetupMode, GamePlayItemViewModel selectedGamePlay, FacilitySessionViewModel selectedSession)
            {
                // The setup is created at once; each For and With call then fills it in before
                // Build hands it out.
                _matchSetup = new MatchSetupViewModel(matchSetupMode, selectedGamePlay, selectedSession);
            }

            /// <summary>
            /// The play page sets the default mission itself once the setup is selected.
            /// </summary>
            public Builder ForDefault(PlayPageViewModel playPage)
            {
                return this;
            }

            public Builder ForSelect(PlayPageViewModel playPage, GameModeViewModel mission)
            {
                // The given mission is used as-is, not cloned.
                _matchSetup.SelectedMission = mission;
                return this;
            }

            public Builder ForLoadQueuedMissions(PlayPageViewModel playPage, Match match)
            {
                FromMatch(playPage, match);
                return this;
            }

            /// <summary>
            /// A played match, shown in the history: it is complete and is never loaded again.
            /// </summary>
            public Builder ForHistory(PlayPageViewModel playPage, Match match)
            {
                FromMatch(playPage, match);
                // Both flags make HasCompleted true, which keeps the entry from being saved back,
                // loaded or assigned.
                _matchSetup.IsHistory = true;
                _matchSetup.IsMatchComplete = true;
                // The stored duration is in seconds.
                _matchSetup.ActualDuration = TimeSpan.FromSeconds(match.ActualDuration);
                return this;
            }

            public Builder ForPreLoadedDefault(MatchType matchType, GameMode gameMode, GameModeViewModel gameModeViewModel, FacilitySessionViewModel facilitySession)
            {
                _matchSetup._matchType = matchType;
                // The builder's match type overrides the one derived from the category.
                _matchSetup.SelectedMission = gameModeViewModel;
                _matchSetup.SelectedSession = facilitySession;
                // A mode with no default show gets Guid.Empty as its show id.
                _matchSetup.SelectedMission.SelectedShowId = gameMode.DefaultShowId ?? Guid.Empty;
                return this;
            }

            public Builder WithMissionCardMission(MissionCardGroup missionCardGroup, TimeSpan duration)
            {
                // A null group clears both ids. SelectedMission must already be set, so this
                // follows ForSelect, ForPreLoadedDefault or a stored-match builder.
                _matchSetup.MissionCardGroupId = missionCardGroup?.Id;
                _matchSetup.MissionCardId = missionCardGroup?.MissionCardId;
                _matchSetup.SelectedMission.Duration = duration;
                return this;
            }

            public Builder WithActiveMatch(MatchSetupViewModel activeMatch)
            {
                _activeMatch = activeMatch;
                return this;
            }

            public MatchSetupViewModel Build(PropertyChangedEventHandler propertyChanged = null)
            {
                // The link to the other active setup and the CCM state are set up only here, not
                // in the constructor.
                _matchSetup.SetupSubscriptions(_activeMatch);
                // The caller's handler is attached after SetupSubscriptions, so it does not see
                // the CcmConnected value set there.
                if (propertyChanged != null) _matchSetup.PropertyChanged += propertyChanged;
                return _matchSetup;
            }

            private void FromMatch(PlayPageViewModel playPage, Match match)
            {
                // The game play's category takes precedence over the stored mode's. The play page
                // supplies the configuration, its available device groups and a callback for the
                // active setup.
                _matchSetup.SelectedMission = new GameModeViewModel(match.GameMode, _matchSetup.SelectedGamePlay?.Category ?? match.GameMode.Category,
                    playPage.GameModeConfiguration, playPage.AvailableHostDeviceGroups, playPage.GetActiveMatchSetupViewModel, match);
                // The stored id and creation time are kept, so saving writes back to the same
                // record.
                _matchSetup.MatchId = match.Id;
                _matchSetup.CreatedDateTime = match.Created;
                _matchSetup.MissionCardId = match.MissionCardId;
                _matchSetup.MissionCardGroupId = match.MissionCardGroupId;
            }
        }
    }
}
