/*
 * Holds the play page view model's stored state and the flags derived from it: popup visibility,
 * the selected game play item, session, mission and match setup mode, and the flags that decide
 * which controls are enabled. Stored properties go through GetValue/SetValue. Many setters also
 * pass a list of dependent property names, so derived getters such as HideSetupScreen,
 * CanChangeMission or CanAssignSession are re-raised when their inputs change. Some setters have
 * side effects: changing SessionDate reloads sessions, SelectMatchSetupModeIndex wraps around and
 * moves the IsSelected flag, and picking a mode that does not fit the current category resets the
 * game play selection.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Extensions;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Helpers;
using TalroDor.Common.Extensions;
using TalroDor.Data.SQL.Helpers;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Allows user to setup their mission live
    /// </summary>
    public partial class PlayPageViewModel : IcePageViewModel<PlayPageViewModel>, IPlayPage
    {
        public bool IsMissionPopupOpen
        {
            get => GetValue<bool>();
            set
            {
                // HideSetupScreen reads this flag, so it is named here to be re-raised along with
                // it.
                SetValue(nameof(IsMissionPopupOpen), value, new[] { nameof(HideSetupScreen) });

                // Closing the popup ends the add-mission state only when no mission selection is
                // in progress and icon selection is off. For example, if IsSelectingMission is
                // still true, IsAddingMission survives the close.
                if (!IsMissionPopupOpen && !IsSelectingMission && !UseIconMissionSelection)
                {
                    IsAddingMission = false;
                }
            }
        }

        /// <summary>
        /// Plain private flags that raise no change notifications, unlike the GetValue/SetValue
        /// properties.
        /// </summary>
        bool IsSelectingMission { get; set; } = false;

        bool IsDuplicatingMission { get; set; } = false;

        bool IsAssigningSelectedMatchSetups { get; set; } = false;

        /// <summary>
        /// Is the user adding a mission to the mission queue (aka not editing a currently queued mission)
        /// </summary>
        public bool IsAddingMission
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Any open popup, or a session that is required but missing, hides the setup screen.
        /// </summary>
        public bool HideSetupScreen => IsMissionPopupOpen || IsMissingSession || IsModePopupOpen || IsGamePlayPopupOpen || IsSessionPopupOpen;

        public bool IsMissingSession
        {
            get
            {
                // The HighVolume category never needs a session. Otherwise a session is required
                // only for online or unranked modes.
                if (SelectedGameModeCategory == PelbeNo.Common.Enums.GameModeCategory.HighVolume)
                {
                    return false;
                }
                return (SelectedMatchSetupModeViewModel.IsOnline || SelectedMatchSetupModeViewModel.IsUnranked) && SelectedSession == null;
            }
        }

        public bool LoadingHostDevicesFromWeb
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Combines the history count with a localized label, e.g. three played missions give "3 "
        /// followed by the MissionsPlayed text.
        /// </summary>
        public string MissionsPlayedDisplay => $"{MissionHistory.Count} {DisplayResources.MissionsPlayed}";

        public string MissionsPlayedTimeDisplay
        {
            get
            {
                // Adds the actual durations of all history entries in seconds, e.g. 65.7 s + 30 s
                // = 95.7 s.
                double s = MissionHistory.Sum(x => x.ActualDuration.TotalSeconds);

                // The cast drops the fraction, so 95.7 s becomes 95 s and shows as 00:01:35.
                TimeSpan timeSpan = new TimeSpan(0, 0, 0, (int)s);

                // "hh" is the TimeSpan hours component, which excludes whole days. A total of
                // 90061 s (1 day, 1 h, 1 min, 1 s) therefore shows as 01:01:01.
                return timeSpan.ToString(@"hh\:mm\:ss");
            }
        }

        /// <summary>
        /// A helper property
        /// </summary>
        public bool HasSessions => AvailableSessions.Any();

        public bool LoadingSessions
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public DateTime SessionDate
        {
            get => GetValue<DateTime>();
            set
            {
                SetValue(value);

                // The _isInitalizing guard keeps the date assignment made during setup from
                // triggering a session reload.
                if (!_isInitalizing)
                    LoadSessions(true);
            }
        }

        /// <summary>
        /// True only in online mode with at least one queued or past mission.
        /// </summary>
        public bool HasMissionHistoryOrQueuedMissions => SelectedMatchSetupModeViewModel.IsOnline && QueuedAndHistoryMissions.Any();

        public bool IsWeaponCheckOn
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        ObservableCollection<HostDeviceGroupViewModel> MasterArmoryHostDeviceGroups
        {
            get => GetValue<ObservableCollection<HostDeviceGroupViewModel>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Flattens every armory group into one sequence of devices. It is re-evaluated each time
        /// it is enumerated.
        /// </summary>
        IEnumerable<HostDeviceViewModel> MasterArmoryHostDevices => MasterArmoryHostDeviceGroups.SelectMany(x => x.HostDevices);

        ConcurrentObservableCollection<HostDeviceGroupViewModel> MasterSessionHostDeviceGroups
        {
            get => GetValue<ConcurrentObservableCollection<HostDeviceGroupViewModel>>();
            set => SetValue(value);
        }

        public GamePlayItemViewModel SelectedGamePlayItemViewModel
        {
            get => GetValue<GamePlayItemViewModel>();
            // Each name listed here derives from the selected game play item, so changing the item
            // re-raises all of them.
            set => SetValue(nameof(SelectedGamePlayItemViewModel), value, new[]
            {
                nameof(HasSelectedGamePlay),
                nameof(SelectedGameModeCategory),
                nameof(CanAssignSession),
                nameof(ShowMissionHistory),
                nameof(AreShowsEnabled),
                nameof(UseIconMissionSelection),
                nameof(AvailableMissions)
            });
        }

        /// <summary>
        /// Null when no game play item is selected. The comparisons against it then treat it as
        /// matching no category.
        /// </summary>
        public PelbeNo.Common.Enums.GameModeCategory? SelectedGameModeCategory => SelectedGamePlayItemViewModel?.Category;

        public PelbeNo.Common.Enums.GameModeType SelectedGameModeType
        {
            get => GetValue<PelbeNo.Common.Enums.GameModeType>();
            set => SetValue(value);
        }

        public FacilitySessionViewModel SelectedSession
        {
            get => GetValue<FacilitySessionViewModel>();
            set => SetValue(nameof(SelectedSession), value, new[]
            {
                nameof(HasSelectedSession),
                nameof(CanChangeMission)
            });
        }

        public GameModeViewModel SelectedMission
        {
            get
            {
                // The mission is stored on the selected match setup, not on this view model, so it
                // is null when no setup is selected.
                return SelectedMatchSetupViewModel?.SelectedMission;
            }
            set
            {
                // Unhooks the previous mission's property-changed wiring before it is replaced,
                // then hooks up the new one. The setter requires SelectedMatchSetupViewModel to be
                // set.
                SelectedMatchSetupViewModel.SelectedMission?.UnassignPropertyChanged();
                SelectedMatchSetupViewModel.SelectedMission = value;
                SelectedMatchSetupViewModel.SelectedMission.AssignPropertyChanged();
                // HasSelectedMission is raised by hand because this property does not go through
                // SetValue.
                OnPropertyChanged(nameof(HasSelectedMission));
            }
        }

        public bool HasDeviceError
        {
            get => GetValue<bool>();
            // The load-button error message depends on this flag.
            set => SetValue(nameof(HasDeviceError), value, new[]
            {
                nameof(ShowLoadButtonErrorMessage),
            });
        }

        public bool HasSelectedMode => SelectedMatchSetupMode != TalroDor.Common.Enums.MatchSetupMode.None;


        public bool HasSelectedGamePlay => SelectedGamePlayItemViewModel != null;

        public bool HasSelectedSession => SelectedSession != null;

        public bool HasSelectedMission => SelectedMission != null;

        /// <summary>
        /// Used to track the order of the selected mission
        /// </summary>
        int SelectedMatchSetupOrder => QueuedMissions.IndexOf(SelectedMatchSetupViewModel);

        /// <summary>
        /// False when no match setup is selected.
        /// </summary>
        public bool IsLoadingMatch => SelectedMatchSetupViewModel != null && SelectedMatchSetupViewModel.IsLoadingMatch;

        /// <summary>
        /// A missing match setup counts as loaded or complete here, as does a match that is still
        /// loading.
        /// </summary>
        public bool IsMissionLoadedOrComplete => IsLoadingMatch || SelectedMatchSetupViewModel == null || SelectedMatchSetupViewModel.IsMatchLoaded || SelectedMatchSetupViewModel.IsMatchComplete;

        /// <summary>
        /// Errors are hidden while a match is loading and shown only when the selected setup asks
        /// for them.
        /// </summary>
        public bool ShowLoadButtonErrorMessage => !IsLoadingMatch && SelectedMatchSetupViewModel?.ShowErrors == true;

        /// <summary>
        /// With no setup selected, teams can be swapped unless a load is running. Otherwise the
        /// setup must allow swapping and must not be complete.
        /// </summary>
        public bool CanSwapTeams => !IsLoadingMatch && (SelectedMatchSetupViewModel == null || (SelectedMatchSetupViewModel.CanSwapTeams && !SelectedMatchSetupViewModel.IsMatchComplete));

        /// <summary>
        /// Can user interact with the match setup page
        /// </summary>
        public bool IsEnabled => !IsLoadingMatch && !IsLoadingContent;

        public bool CanChangeMission
        {
            // The final OR stands on its own: the Targets category allows mission changes even
            // without a setup, a session or an idle page. Offline needs no session, while Online
            // and LiveLoad do. Because && binds tighter than ||, the LiveLoad clause groups
            // correctly.
            get =>
                (SelectedMatchSetupViewModel != null // Validate Successful Host Connection
                && !SelectedMatchSetupViewModel.IsMatchActiveOrCompleteOrLoaded // Only editable in staging
                && IsEnabled // Validate not running any other engine commands
                && SelectedGameModeCategory != PelbeNo.Common.Enums.GameModeCategory.HighVolume // Do not need to select Mission
                && ((SelectedMatchSetupMode == MatchSetupMode.Online && HasSelectedSession)
                || SelectedMatchSetupMode == MatchSetupMode.Offline
                || SelectedMatchSetupMode == MatchSetupMode.LiveLoad && HasSelectedSession)) // Session based modes must have a session selected
                || SelectedGameModeCategory == PelbeNo.Common.Enums.GameModeCategory.Targets;
        }

        public bool CanAssignSession
        {
            // Sessions can be assigned only when the page is idle, the mode is online or unranked,
            // no match is loaded, and the category is not HighVolume.
            get => IsEnabled
                && (SelectedMatchSetupModeViewModel.IsOnline || SelectedMatchSetupModeViewModel.IsUnranked)
                && !IsMatchLoaded
                && SelectedGameModeCategory != PelbeNo.Common.Enums.GameModeCategory.HighVolume;
        }

        public bool CanChangeMode => IsEnabled && !IsMatchLoaded;

        public bool CanEdit => !IsLoadingMatch && SelectedMatchSetupViewModel?.SelectedMission?.CanEdit == true;

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads as CanEdit, or (not loading and the
        /// match type is Training).
        /// </summary>
        public bool CanEditRespawnTime => CanEdit || !IsLoadingMatch && SelectedMatchSetupViewModel?.MatchType == MatchType.Training;

        public bool IsLoadingContent
        {
            get => GetValue<bool>();
            // Loading content disables the page, so every flag built on IsEnabled is re-raised.
            set => SetValue(nameof(IsLoadingContent), value, new[]
            {
                nameof(IsEnabled),
                nameof(CanChangeMission),
                nameof(CanChangeMode),
            });
        }

        public bool IsMatchLoaded
        {
            get => GetValue<bool>();
            // A loaded match locks session, mission and mode changes, so those flags are re-raised
            // here.
            set => SetValue(nameof(IsMatchLoaded), value, new[]
            {
                nameof(CanAssignSession),
                nameof(CanChangeMission),
                nameof(CanChangeMode),
            });
        }

        public MatchStandardPageViewModel LastCompletedMatch
        {
            get => GetValue<MatchStandardPageViewModel>();
            set => SetValue(value);
        }

        public MatchSetupViewModel LoadedMatch
        {
            get => GetValue<MatchSetupViewModel>();
            set => SetValue(value);
        }

        /// <summary>
        /// Read from the helper on each access. No stored state is kept here.
        /// </summary>
        public bool HasOpenAlternateWindows => AlternateWindowHelper.HasOpenAlternateWindows;

        public int WinLossDelta
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public bool IsPlayingVideo
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public ICommand PlayVideoCommand
        {
            get => GetValue<ICommand>();
            set => SetValue(value);
        }

        public int SelectMatchSetupModeIndex
        {
            get => GetValue<int>();
            set
            {
                // The index wraps at both ends. With three modes, 3 becomes 0 and -1 becomes 2.
                // The setter requires at least one available mode.
                if (value >= AvailableMatchSetupModeViewModels.Count)
                {
                    value = 0;
                }
                if (value < 0)
                {
                    value = AvailableMatchSetupModeViewModels.Count - 1;
                }
                SetValue(value);

                // Clears every mode's IsSelected flag before setting it on the chosen index, so
                // only one mode is marked selected.
                AvailableMatchSetupModeViewModels.ForEach(x => x.IsSelected = false);

                AvailableMatchSetupModeViewModels[value].IsSelected = true;
            }
        }

        public bool IsLiveLoadEnabled
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public ObservableCollection<MatchSetupModeViewModel> AvailableMatchSetupModeViewModels
        {
            get => GetValue<ObservableCollection<MatchSetupModeViewModel>>();
            set => SetValue(value);
        }

        public ConcurrentObservableCollection<HostDeviceViewModel> AvailableHostDevicesNotInGame
        {
            get => GetValue<ConcurrentObservableCollection<HostDeviceViewModel>>();
            set => SetValue(value);
        }

        public ObservableCollection<HostDeviceViewModel> AvailableLiveMissionGearSwapDevices
        {
            get => GetValue<ObservableCollection<HostDeviceViewModel>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Determines if the pop up for swapping equipment is open
        /// </summary>
        public bool ShowSwapEquipmentPopup
        {
            get => GetValue<bool>();
            // HasPopupOpen is re-raised so the overall popup state follows this popup.
            set => SetValue(nameof(ShowSwapEquipmentPopup), value, new[]
            {
                nameof(HasPopupOpen),
            });
        }

        /// <summary>
        /// Remembers which player the swap-equipment popup is working on. It raises no
        /// notifications.
        /// </summary>
        HostDeviceViewModel SelectedSwapEquipmentPlayer { get; set; }

        /// <summary>
        /// Any non-empty message from LiveLoadErrorMessage switches the error display on.
        /// </summary>
        public bool DisplayLiveLoadErrorMessage => !string.IsNullOrEmpty(LiveLoadErrorMessage);

        public string LiveLoadErrorMessage
        {
            get
            {
                // No match setup means there is nothing to validate, so no message is shown.
                if (SelectedMatchSetupViewModel == null) return string.Empty;

                var devices = SelectedMatchSetupViewModel.MatchSetupPageViewModelContext.LiveLoadableDeviceTypes;

                // The checks run in order and the first failure wins. No live-loadable device
                // types gives the compatibility message.
                if(!devices.Any())
                {
                    return DisplayResources.NoCompatibleHostDevicesFound;
                }

                // Fails when no live-load indexes remain, or when none of them belongs to the
                // currently selected assignment role.
                if(!SelectedMatchSetupViewModel.MatchSetupPageViewModelContext.AvailableLiveLoadIndexes.Any()
                    || SelectedMatchSetupViewModel.MatchSetupPageViewModelContext.AvailableLiveLoadIndexes.All(x => x.RoleId != SelectedLivePlayerAssignmentRole?.Id))
                {
                    return DisplayResources.RoleIsOutOfAdditionalIds;
                }

                // The empty-device check waits until LoadingAvailableLivePlayers is false, so the
                // error does not flash while the list is still filling.
                if(!AvailableHostDevicesNotInGame.Any() && !LoadingAvailableLivePlayers)
                {
                    return DisplayResources.NoCompatibleHostDevicesFound;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The selected format person wants matches to played in
        /// </summary>
        public MatchSetupModeViewModel SelectedMatchSetupModeViewModel
        {
            get => GetValue<MatchSetupModeViewModel>();
            set
            {
                // The mode feeds session, history, host-group and selection flags, so all of them
                // are re-raised along with it.
                SetValue(nameof(SelectedMatchSetupModeViewModel), value, new[]
                {
                    nameof(AvailableHostDeviceGroups),
                    nameof(IsMissingSession),
                    nameof(HasMissionHistoryOrQueuedMissions),
                    nameof(HasSelectedMode),
                    nameof(CanAssignSession),
                    nameof(SelectedMatchSetupMode)
                });

                // Offline mode with HighVolume, or online mode with Targets, is not kept. The game
                // play selection falls back to the first available item.
                if (IsModeOfflineAndCategoryIsHighVolume || IsModeOnlineAndCategoryIsTargets)
                {
                    ResetSelectedGamePlayItemToFirstAvailableGamePlayItem();
                }
            }
        }

        /// <summary>
        /// Like IsModeOfflineAndCategoryIsHighVolume, this reads SelectedMatchSetupModeViewModel
        /// without a null check, so a mode must already be set.
        /// </summary>
        bool IsModeOnlineAndCategoryIsTargets => SelectedMatchSetupModeViewModel.IsOnline && SelectedGameModeCategory == PelbeNo.Common.Enums.GameModeCategory.Targets;

        bool IsModeOfflineAndCategoryIsHighVolume => SelectedMatchSetupModeViewModel.IsOffline && SelectedGameModeCategory == PelbeNo.Common.Enums.GameModeCategory.HighVolume;

        /// <summary>
        /// Falls back to Playsets and the Standard category when nothing is selected. The category
        /// is converted to a match type before the image is looked up.
        /// </summary>
        public string MissionIconPath => MatchScoreViewModel.GetImageSource(SelectedMatchSetupViewModel?.SelectedMission?.GameModeType ?? PelbeNo.Common.Enums.GameModeType.Playsets, (SelectedGameModeCategory ?? PelbeNo.Common.Enums.GameModeCategory.Standard).ToMatchType(false));

        /// <summary>
        /// Uses the same fallbacks as MissionIconPath, but for the mission under the pointer
        /// instead of the selected one.
        /// </summary>
        public string HoveredMissionIconPath => MatchScoreViewModel.GetImageSource(HoveredMission?.GameModeType ?? PelbeNo.Common.Enums.GameModeType.Playsets, (SelectedGameModeCategory ?? PelbeNo.Common.Enums.GameModeCategory.Standard).ToMatchType(false));

        void ResetSelectedGamePlayItemToFirstAvailableGamePlayItem()
        {
            // Resets the index before assigning the item so the two stay in step. The list must
            // not be empty, because First throws on an empty sequence.
            SelectedGamePlayItemIndex = 0;

            SelectedGamePlayItemViewModel = AvailableGamePlayItemViewModels.First();
        }

        /// <summary>
        /// A helper property
        /// </summary>
        public MatchSetupMode? SelectedMatchSetupMode => SelectedMatchSetupModeViewModel?.MatchSetupMode;
    }
}
