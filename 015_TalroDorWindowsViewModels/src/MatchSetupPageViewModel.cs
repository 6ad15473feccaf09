using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using TalroDor.Data.Services;
using TalroDor.Web.Data.Client;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Helpers;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports;
using TalroDor.Common.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Base of the setup pages for one game mode category. The player picks a game mode, whose
    /// teams hold the host devices; Play loads the game onto the devices on a worker thread and,
    /// once every link of the load has succeeded, opens the match page that
    /// CreateMatchPageViewModel makes. Stop while loading cancels the load.
    /// </summary>
    public class MatchSetupPageViewModel : AuthenticatedPageViewModel<MatchSetupPageViewModel>
    {
        private static short _lastMatchSessionId;
        private readonly IGameModeService _gameModeService;

        public MatchSetupPageViewModel(string pageName, bool isRanked, GameModeCategory gameModeCategory, string featureComponentId)
            : base(pageName, isRanked ? DisplayResources.RankedGames : DisplayResources.UnrankedGames, featureComponentId)
        {
            _gameModeService = Container.GetObject<IGameModeService>();

            IsRanked = isRanked;
            GameModeCategory = gameModeCategory;
            SetStatusDuringLoad = true;
            AvailableGameModes = new ObservableCollection<GameModeViewModel>();

            PlayCommand = new RelayCommand(_ => LoadMatch(), _ => SelectedGameMode != null && !IsLoadingMatch && TeamHostDevices.Any());
            StopCommand = new RelayCommand(_ => CancellationPending = true, _ => IsLoadingMatch);
        }

        public bool IsRanked { get; private set; }

        public GameModeCategory GameModeCategory { get; private set; }

        public bool IsCustomOrHighVolume => GameModeCategory == GameModeCategory.TacticalCustom || GameModeCategory == GameModeCategory.DraveZoCustom || GameModeCategory == GameModeCategory.HighVolume;

        public ObservableCollection<GameModeViewModel> AvailableGameModes
        {
            get { return GetValue(c => c.AvailableGameModes); }
            private set { SetValue(c => c.AvailableGameModes, value); }
        }

        public GameModeViewModel SelectedGameMode
        {
            get { return GetValue(c => c.SelectedGameMode); }
            set { SetValue(c => c.SelectedGameMode, value); }
        }

        /// <summary>
        /// The host devices of every team of the selected game mode.
        /// </summary>
        public IEnumerable<HostDeviceViewModel> TeamHostDevices => SelectedGameMode?.Teams.SelectMany(x => x.TeamHostDevices) ?? Enumerable.Empty<HostDeviceViewModel>();

        public bool IsLoadingMatch
        {
            get { return GetValue(c => c.IsLoadingMatch); }
            private set { SetValue(c => c.IsLoadingMatch, value); }
        }

        public bool CancellationPending
        {
            get { return GetValue(c => c.CancellationPending); }
            set { SetValue(c => c.CancellationPending, value); }
        }

        public bool LoadFailed
        {
            get { return GetValue(c => c.LoadFailed); }
            private set { SetValue(c => c.LoadFailed, value); }
        }

        /// <summary>
        /// Set while a session's players are read from the web.
        /// </summary>
        public bool LoadingHostDevicesFromWeb
        {
            get { return GetValue(c => c.LoadingHostDevicesFromWeb); }
            private set { SetValue(c => c.LoadingHostDevicesFromWeb, value); }
        }

        public InfraredBankType InfraredBankType => SystemInformationService.GetSystemInformation().InfraredBankType;

        /// <summary>
        /// Numbers each load, so devices can tell a new game from the one before.
        /// </summary>
        public short MatchSessionId { get; private set; }

        /// <summary>
        /// Whether the load sends the devices their status; the high-volume page sets it later.
        /// </summary>
        protected bool SetStatusDuringLoad { get; set; }

        public HostDeviceViewModel FindHostDevice(ISerialMessage message)
        {
            return TeamHostDevices.FirstOrDefault(x => x.ZigbeeAddress == message.SourceAddress);
        }

        public override void PageLoaded()
        {
            base.PageLoaded();

            // Keeps the selection by id when the list is read again.
            var selectedId = SelectedGameMode?.Id;
            AvailableGameModes = new ObservableCollection<GameModeViewModel>(_gameModeService.GetGameModes(GameModeCategory).Select(x => new GameModeViewModel(x)));
            SelectedGameMode = AvailableGameModes.FirstOrDefault(x => x.Id == selectedId) ?? AvailableGameModes.FirstOrDefault();
        }

        /// <summary>
        /// Puts the synced players of a ranked session on the selected game mode's teams: each
        /// session team's reservations become host devices of the team in the same place, and a
        /// team that is not in the session is emptied.
        /// </summary>
        public async void LoadHostDevices(Guid facilitySessionId, DateTime sessionDateTimeUtc)
        {
            var gameMode = SelectedGameMode;
            if (gameMode == null)
                return;

            LoadingHostDevicesFromWeb = true;
            try
            {
                var details = await WebApiService.GetFacilitySessionDetails(facilitySessionId, sessionDateTimeUtc, GameModeCategory.ToSessionMode());
                var teams = details.GetTeams(true).ToList();

                UiThread.Invoke(() =>
                {
                    for (var i = 0; i < gameMode.Teams.Count; i++)
                    {
                        var team = gameMode.Teams[i];
                        foreach (var hostDevice in team.TeamHostDevices.ToList())
                            hostDevice.RemoveFromRole();

                        if (i < teams.Count)
                        {
                            foreach (var reservation in teams[i].Reservations)
                                team.Swap(reservation.ToHostDevice(teams[i]));
                        }
                    }
                });
            }
            catch (Exception e)
            {
                ErrorService.Instance.SendException(e, info: "Loading the session's players failed");
            }
            finally
            {
                LoadingHostDevicesFromWeb = false;
            }
        }

        protected virtual IPageViewModel CreateMatchPageViewModel()
        {
            return new MatchStandardPageViewModel(this);
        }

        private void LoadMatch()
        {
            if (IsLoadingMatch)
                return;

            IsLoadingMatch = true;
            CancellationPending = false;
            LoadFailed = false;

            ThreadPool.QueueUserWorkItem(_ =>
            {
                var loaded = false;
                try
                {
                    _lastMatchSessionId = (short)(_lastMatchSessionId % short.MaxValue + 1);
                    MatchSessionId = _lastMatchSessionId;

                    using (var loader = StrategyBuilder.BuildForNormalLoad(new MatchSetupPageViewModelContext(this), SetStatusDuringLoad))
                    {
                        loaded = loader.Execute() && !CancellationPending;
                    }

                    if (loaded)
                    {
                        UiThread.Invoke(() => EventHub.Publish(new PageNavigationEventArgs(this, CreateMatchPageViewModel(), PageNavigationFunction.AddAndSelect)));
                    }
                }
                catch (Exception)
                {
                    loaded = false;
                }
                finally
                {
                    LoadFailed = !loaded && !CancellationPending;
                    CancellationPending = false;
                    IsLoadingMatch = false;
                    UiThread.Invoke(RelayCommand.FireCanExecuteChanged);
                }
            });
        }
    }
}
