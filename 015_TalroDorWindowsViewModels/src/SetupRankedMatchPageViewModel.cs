/*
 * Wraps a match setup page so it can be used as a ranked setup page. On load it fetches the
 * facility sessions for the game mode category from the web API. Picking a session asks the
 * wrapped page to load that session's host devices. RefreshStatus follows the wrapped page's
 * LoadingHostDevicesFromWeb through PropertyChanged, and the refresh command is disabled while a
 * load is pending. _lastSession remembers the session last loaded, so selecting the same session
 * again does not reload it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Services;
using PelbeNo.Common.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Common.Enums;

using Container = PelbeNo.Common.Container;

namespace TalroDor.Windows.ViewModels
{
    public partial class SetupRankedMatchPageViewModel : AuthenticatedPageViewModel<SetupRankedMatchPageViewModel>
    {
        /// <summary>
        /// Opened through the process service by CreateSessionsInBarracksCommand.
        /// </summary>
        private const string ManagementCalendarUrl = "http://barracks.example/Management/Management/Calendar";
        /// <summary>
        /// The session whose host devices were last requested; compared by FacilitySessionId.
        /// </summary>
        private FacilitySessionViewModel _lastSession;
        private readonly IProcessService _processService;

        public SetupRankedMatchPageViewModel(GameModeCategory gameModeCateogry)
            : this(gameModeCateogry, Container.GetObject<IProcessService>())
        {
        }

        /// <summary>
        /// TacticalCustom and DraveZoCustom get the custom setup page, and every other category
        /// gets the game mode page.
        /// </summary>
        public SetupRankedMatchPageViewModel(GameModeCategory gameModeCategory, IProcessService processService)
            : this(gameModeCategory, processService, gameModeCategory == GameModeCategory.TacticalCustom || gameModeCategory == GameModeCategory.DraveZoCustom
                ? new MatchSetupCustomPageViewModel(true, gameModeCategory)
                : (MatchSetupPageViewModel)new MatchSetupGameModePageViewModel(true, gameModeCategory))
        {
        }

        /// <summary>
        /// The page shows, and is licensed as, the ranked setup page it holds; a session picked
        /// here loads that session's players into it.
        /// </summary>
        private SetupRankedMatchPageViewModel(GameModeCategory gameModeCategory, IProcessService processService, MatchSetupPageViewModel rankedViewModel)
            : base(rankedViewModel.PageName, DisplayResources.RankedGames, rankedViewModel.FeatureComponentId)
        {
            _processService = processService;
            GameModeCategory = gameModeCategory;
            Sessions = new ObservableCollection<FacilitySessionViewModel>();
            RankedViewModel = rankedViewModel;
            // Lets this page mirror the wrapped page's loading state.
            RankedViewModel.PropertyChanged += RankedViewModelPropertyChanged;
            // Refresh can only run while no host-device load is pending.
            RefreshCommand = new RelayCommand(_ => RefreshSession(), _ => !RefreshPending);
            CreateSessionsInBarracksCommand = new RelayCommand(CreateSessionInBarracks);
        }

        #region Properties

        public MatchSetupPageViewModel RankedViewModel
        {
            get { return GetValue(c => c.RankedViewModel); }
            private set { SetValue(c => c.RankedViewModel, value); }
        }

        public ObservableCollection<FacilitySessionViewModel> Sessions
        {
            get { return GetValue(c => c.Sessions); }
            set { SetValue(c => c.Sessions, value); }
        }

        public FacilitySessionViewModel SelectedSession
        {
            get { return GetValue(c => c.SelectedSession); }
            set
            {
                SetValue(c => c.SelectedSession, value);

                // Selecting null keeps _lastSession. Selecting a session with a different id
                // triggers a reload, and selecting one with the same id does not.
                if (value != null)
                {
                    if (_lastSession == null || _lastSession.FacilitySessionId != value.FacilitySessionId)
                    {
                        _lastSession = SelectedSession;
                        RefreshSession();
                    }
                }
            }
        }

        public bool HasSessions
        {
            get { return GetValue(c => c.HasSessions); }
            set { SetValue(c => c.HasSessions, value); }
        }

        public GameModeCategory GameModeCategory
        {
            get { return GetValue(c => c.GameModeCategory); }
            set { SetValue(c => c.GameModeCategory, value); }
        }

        public ICommand RefreshCommand
        {
            get { return GetValue(c => c.RefreshCommand); }
            set { SetValue(c => c.RefreshCommand, value); }
        }

        public SettingStatus RefreshStatus
        {
            get { return GetValue(c => c.RefreshStatus); }
            // Also raises a change notification for RefreshPending, which the refresh command
            // depends on.
            set { SetValue(c => c.RefreshStatus, value, c=>c.RefreshPending); }
        }

        public bool RefreshPending => RefreshStatus == SettingStatus.Pending;

        public ICommand CreateSessionsInBarracksCommand
        {
            get { return GetValue(c => c.CreateSessionsInBarracksCommand); }
            set { SetValue(c => c.CreateSessionsInBarracksCommand, value); }
        }

        private void CreateSessionInBarracks(object obj)
        {
            var processStartInfo = new ProcessStartInfo(ManagementCalendarUrl);

            _processService.StartProcess(processStartInfo);
        }

        #endregion


        /// <summary>
        /// Because this method is async void, the wrapped page's PageLoaded runs only after the
        /// session fetch finishes or fails. Any exception from the fetch is swallowed.
        /// </summary>
        public override async void PageLoaded()
        {
            base.PageLoaded();

            if (!IsAuthenticated)
            {
                return;
            }

            try
            {
                // Select is lazy, so the FacilitySessionViewModel objects are created when
                // ClearAndAddRange enumerates them on the UI thread.
                var sessions = (await WebApiService.GetFacilitySessions(GameModeCategory.ToSessionMode()))
                    .Select(fs => new FacilitySessionViewModel(fs));

                UiThread.Invoke(() =>
                {
                    // Records the current selection before the list is replaced.
                    _lastSession = SelectedSession;
                    Sessions.ClearAndAddRange(sessions);
                    // If no session was selected, the first one is picked, and the setter loads it
                    // because _lastSession is null. If a session was selected, the one with the
                    // same id is kept without a reload. If that id is gone, the selection becomes
                    // null.
                    SelectedSession = Sessions.FirstOrDefault(s => _lastSession == null || s.FacilitySessionId == _lastSession.FacilitySessionId);
                    HasSessions = Sessions.Any();
                });
            }
            catch (Exception)
            {

            }

            RankedViewModel.PageLoaded();
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();
            // The wrapped page is unloaded only when authenticated, matching the early return in
            // PageLoaded.
            if (!IsAuthenticated) { return; } RankedViewModel.PageUnloaded();
        }

        private void RankedViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to LoadingHostDevicesFromWeb are handled; all other property changes
            // are ignored.
            if (e.PropertyName == GetPropertyName<MatchSetupPageViewModel>(c=>c.LoadingHostDevicesFromWeb))
            {
                RefreshStatus = RankedViewModel.LoadingHostDevicesFromWeb 
                    ? SettingStatus.Pending 
                    : SettingStatus.RetrievedFromWeb;

                // Makes the refresh command re-query CanExecute after RefreshPending changes.
                RelayCommand.FireCanExecuteChanged();
            }
        }

        private void RefreshSession()
        {
            // Does nothing when no session is selected or a load is already in progress.
            if (SelectedSession == null || RefreshPending)
            {
                return;
            }

            // Passes the session's id and its UTC start time to the wrapped page.
            RankedViewModel.LoadHostDevices(SelectedSession.FacilitySessionId, SelectedSession.SessionDateTimeUtc);
        }
    }
}
