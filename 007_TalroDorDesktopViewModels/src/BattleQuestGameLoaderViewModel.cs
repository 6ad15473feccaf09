/*
 * Drives the load-and-start sequence for a match: assigning equipment to players, sending each
 * device its game settings over the radio link, running the start countdown, and stopping or
 * cancelling the match. Load queues LoadThread on the thread pool, which resends load packets
 * until every player's acknowledgment has moved it to Loaded through OnClientAcknowledgeLoad, then
 * sets the match to Loaded and starts PostLoadThread to broadcast player names. StartCountdown and
 * CountdownTick then send start packets during the last seconds, and Stop or CancelLoaded send
 * stop packets. IsLoading is the shared flag that gates the commands, the acknowledgment handler
 * and re-entry into loading, and the worker threads clear it in their finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using TalroDor.Common.Enums;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Shows;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows.Commands;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestGameLoaderViewModel : BattleQuestBaseSubPageViewModel<BattleQuestGameLoaderViewModel>
    {
        /// <summary>
        /// Shared by every instance, so session ids keep advancing across matches; 0 means not yet
        /// seeded, and UpdateSessionId never leaves it at 0.
        /// </summary>
        private static byte LastSessionId = 0;
        private static readonly Random RandomGenerator = new Random();

        /// <summary>
        /// Replaced each time a post-load name broadcast begins, so only the newest one can be
        /// cancelled from here.
        /// </summary>
        private CancellationTokenSource _postLoadCancellationTokenSource;
        private CancellationTokenSource _loadingCancellationToken;
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();
        private readonly IShowService _showService = Container.GetObject<IShowService>();
        private readonly IAudioService _audioService = Container.GetObject<IAudioService>();

        /// <summary>
        /// The countdown sends start packets only in this many final seconds.
        /// </summary>
        private const int SecondsToNotifyDevicesOfStart = 5;

        public BattleQuestGameLoaderViewModel(BattleQuestGameViewModel game)
        {
            // Game must be set before anything reads Parent, which is reached through
            // Game.Parent.Parent.
            Game = game;

            CountdownTimer = new DurationDispatchTimer { AutoStop = true };
            CountdownTimer.Tick += CountdownTick;
            CountdownSeconds = Parent.Options.DefaultCountdownSeconds;
            
            // Both auto-assign commands are disabled while loading, so equipment cannot change
            // under a running load.
            AutoAssignEquipmentCommand = new RelayCommand<bool>(autoLoad => AutoAssignEquipment(autoLoad), autoLoad => !IsLoading);
            AutoAssignEquipmentByGroupCommand = new RelayCommand<BattleQuestArmoryGroupViewModel>(group => AutoAssignEquipment(false, group), autoLoad => !IsLoading);

            LoadCommand = new RelayCommand(p => Load(), p => CanLoad);
            StopLoadCommand = new RelayCommand(p => StopLoad(), p => IsLoading);
            StartCountdownCommand = new RelayCommand(p => StartCountdown(), p => Match?.State == MatchStateV3.Loaded);
            StopCommand = new RelayCommand<int>(Stop, p => Match?.State == MatchStateV3.CountingDown || Match?.State == MatchStateV3.Started);
            CancelLoadedCommand = new RelayCommand(p => CancelLoaded(), p => Match?.State == MatchStateV3.Loaded);

            // Advancing the counter before creating the match gives each new match a different
            // session id from the previous one.
            UpdateSessionId();
            Match = new BattleQuestMatchPageViewModel(Game, LastSessionId);
            AddPlayer = new BattleQuestAddPlayerLiveViewModel(this);
        }

        public DurationDispatchTimer CountdownTimer { get; }

        public BattleQuestGameViewModel Game
        {
            get { return GetValue<BattleQuestGameViewModel>(c => c.Game); }
            set { SetValue(c => c.Game, value); }
        }

        public BattleQuestPlayPageViewModel Parent { get { return Game.Parent.Parent; } }

        public BattleQuestAddPlayerLiveViewModel AddPlayer
        {
            get { return GetValue<BattleQuestAddPlayerLiveViewModel>(c => c.AddPlayer); }
            set { SetValue(c => c.AddPlayer, value); }
        }

        public BattleQuestMatchPageViewModel Match
        {
            get { return GetValue<BattleQuestMatchPageViewModel>(c => c.Match); }
            set { SetValue(c => c.Match, value); }
        }

        /// <summary>
        /// The setter keeps the timer's duration equal to this value and also raises a change for
        /// CountdownTimer, so bindings to the timer refresh.
        /// </summary>
        public int CountdownSeconds
        {
            get { return GetValue<int>(c => c.CountdownSeconds); }
            set 
            {
                CountdownTimer.Duration = TimeSpan.FromSeconds(value);
                SetValue(c => c.CountdownSeconds, value, c => c.CountdownTimer);
            }
        }

        /// <summary>
        /// Computed from Match.Teams on each access, so it always reflects the current roster and
        /// team order.
        /// </summary>
        public IEnumerable<BattleQuestMatchPlayerViewModel> Players { get { return Match.Teams.SelectMany(x => x.Players); } }

        public ICommand AutoAssignEquipmentCommand
        {
            get { return GetValue<ICommand>(c => c.AutoAssignEquipmentCommand); }
            set { SetValue(c => c.AutoAssignEquipmentCommand, value); }
        }
        
        public ICommand AutoAssignEquipmentByGroupCommand
        {
            get { return GetValue<ICommand>(c => c.AutoAssignEquipmentByGroupCommand); }
            set { SetValue(c => c.AutoAssignEquipmentByGroupCommand, value); }
        }

        public ICommand StopLoadCommand
        {
            get { return GetValue<ICommand>(c => c.StopLoadCommand); }
            set { SetValue(c => c.StopLoadCommand, value); }
        }
        public ICommand LoadCommand
        {
            get { return GetValue<ICommand>(c => c.LoadCommand); }
            set { SetValue(c => c.LoadCommand, value); }
        }

        public ICommand StartCountdownCommand
        {
            get { return GetValue<ICommand>(c => c.StartCountdownCommand); }
            set { SetValue(c => c.StartCountdownCommand, value); }
        }

        public ICommand StopCommand
        {
            get { return GetValue<ICommand>(c => c.StopCommand); }
            set { SetValue(c => c.StopCommand, value); }
        }

        public ICommand CancelLoadedCommand
        {
            get { return GetValue<ICommand>(c => c.CancelLoadedCommand); }
            set { SetValue(c => c.CancelLoadedCommand, value); }
        }

        public bool IsLoading
        {
            get { return GetValue<bool>(c => c.IsLoading); }
            // Also raises a change for CanLoad, which depends on this flag.
            set { SetValue(c => c.IsLoading, value, c => c.CanLoad); }
        }

        public int StatusReportMinimumMilliseconds
        {
            get { return GetValue<int>(c => c.StatusReportMinimumMilliseconds); }
            set { SetValue(c => c.StatusReportMinimumMilliseconds, value); }
        }

        public int StatusReportMaximumMilliseconds
        {
            get { return GetValue<int>(c => c.StatusReportMaximumMilliseconds); }
            set { SetValue(c => c.StatusReportMaximumMilliseconds, value); }
        }

        /// <summary>
        /// True for an empty roster as well, since All holds on no players; the load loop then ends
        /// at once and the match becomes Loaded.
        /// </summary>
        public bool CanLoad { get { return !IsLoading && Players.All(x => x.AssignedEquipment != null); } }

        /// <summary>
        /// Assigns equipment in roster order; when fewer items are free than there are players, the
        /// later players keep whatever they already had. With autoLoad, Load still runs only if
        /// every player ends up with equipment.
        /// </summary>
        private void AutoAssignEquipment(bool autoLoad, BattleQuestArmoryGroupViewModel armoryGroup = null)
        {
            var containerEquipment = FindEquipmentToUse(Players.Count(), armoryGroup?.Items);

            var index = 0;
            foreach (var player in Players)
            {
                if (index >= containerEquipment.Count) break;

                player.AssignedEquipment = containerEquipment[index++];
            }

            if (autoLoad) Load();
        }

        private bool AutoAssignEquipment(BattleQuestMatchPlayerViewModel player, BattleQuestArmoryGroupViewModel armoryGroup = null)
        {
            // Every current assignment is excluded, so the chosen item is never one already held
            // by another player.
            var assigned = Players.Select(x => x.AssignedEquipment).ToList();
            var containerEquipment = FindEquipmentToUse(1, armoryGroup?.Items, assigned);
            if (containerEquipment.Count == 0) return false;

            player.AssignedEquipment = containerEquipment[0];
            return true;
        }

        /// <summary>
        /// Defaults to all armory items, keeps only Connected or Idle ones not in excludeItems, and
        /// puts Connected first. OrderBy is stable, so the original order holds within each group:
        /// needing 3 with 2 Connected and 5 Idle gives both Connected items and then the first Idle
        /// one.
        /// </summary>
        private List<BattleQuestArmoryItemViewModel> FindEquipmentToUse(int equipmentCount, IEnumerable<BattleQuestArmoryItemViewModel> items, List<BattleQuestArmoryItemViewModel> excludeItems = null)
        {
            items = items ?? Parent.ArmoryMonitor.AllItems;
            if (excludeItems == null) excludeItems = new List<BattleQuestArmoryItemViewModel>();

            var availableEquipment = items.Where(x => (x.Status == BattleQuestArmoryItemStatus.Connected || x.Status == BattleQuestArmoryItemStatus.Idle) && !excludeItems.Contains(x)).ToList();

            var freeEquipment = availableEquipment.OrderBy(x => x.Status == BattleQuestArmoryItemStatus.Connected ? 0 : 1);
            var containerEquipment = freeEquipment.Take(equipmentCount).ToList();

            return containerEquipment;
        }

        public Stopwatch LoadingTimer
        {
            get { return GetValue<Stopwatch>(c => c.LoadingTimer); }
            set { SetValue(c => c.LoadingTimer, value); }
        }

        private void Load()
        {
            // Guards repeat calls and incomplete assignments, because the command can also be
            // invoked from AutoAssignEquipment.
            if (IsLoading) return;
            if (!CanLoad) return;

            IsLoading = true;
            SetShowService();
            
            // The pinger is stopped and the serial queue cleared so load packets are not delayed
            // behind other traffic; CancelLoaded and Stop start the pinger again.
            Parent.ArmoryMonitor.StopPinger();

            SerialCommandCenterModuleManager.Instance.ForceClearQueue();
            LoadingTimer = Stopwatch.StartNew();
            _loadingCancellationToken = new CancellationTokenSource();
            // The lambda reads the field when the work item runs, which is the token created just
            // above.
            ThreadPool.QueueUserWorkItem(s => LoadThread(_loadingCancellationToken.Token));
        }

        /// <summary>
        /// With a show id, builds a show event service for that show and the configured sound
        /// output device; otherwise it builds one with no show. Either way, the service is
        /// registered in Container so it can be resolved from there.
        /// </summary>
        private void SetShowService()
        {
            var showId = Match.Game.ShowId;
            
            var systemInformation = Game.Parent.Parent.Options.SystemInformation;
            
            if (showId != Guid.Empty)
            {
                var show = _showService.GetShow(showId);
                var soundOutputDeviceId = _audioService.GetOutputDeviceId(systemInformation.SoundOutputDeviceId);
                Match.ShowEventService = new ShowEventService((MatchPageViewModel)null, show, soundOutputDeviceId);
            }
            else
            {
                Match.ShowEventService = new ShowEventService((MatchPageViewModel)null, null, null);
            }
            
            Container.SetObject(Match.ShowEventService);
        }

        /// <summary>
        /// Blocks the calling thread, polling every 100 ms, until LoadThread's finally block clears
        /// IsLoading.
        /// </summary>
        private void StopLoad()
        {
            if (!IsLoading || _loadingCancellationToken.IsCancellationRequested) return;
            _loadingCancellationToken.Cancel();
            while (IsLoading) Thread.Sleep(100);
        }

        private void LoadThread(CancellationToken cancelToken)
        {
            // The status intervals must be set before the load commands are built, because each
            // command copies them.
            SetStatusTime();
            AssignGunIds();

            var loadCommands = GetLoadCommands();

            // Acknowledgments are handled from here until the finally block, which unsubscribes
            // even on cancellation or exception.
            SetLoadingSubscription(true, loadCommands);

            // Every player is reset to Unknown because the acknowledgment handler only promotes
            // Unknown to Loaded.
            Players.ForEach(x => x.State = HostDeviceMatchState.Unknown);
            try
            {
                while (!cancelToken.IsCancellationRequested && Players.Any(x => x.State != HostDeviceMatchState.Loaded))
                {
                    var playersToLoad = Players.Where(x => x.State != HostDeviceMatchState.Loaded).ToList();

                    foreach (var player in playersToLoad)
                    {
                        if (player.State == HostDeviceMatchState.Loaded) continue; //device checked in since last loop

                        // Each player has equipment (CanLoad), and there is one command per
                        // player, so a matching destination exists.
                        var loadCommand = loadCommands.First(x => x.DestinationAddress == player.AssignedEquipment.HostAddress);
                        loadCommand.Send();

                        if (cancelToken.IsCancellationRequested) break;
                    }

                    // Waits for the serial queue to drain, passing IsDoneLoadingPlayers so the
                    // wait can end early once everyone is loaded; the next pass resends only to
                    // players still not loaded.
                    SerialCommandCenterModuleManager.Instance.WaitForQueueToEmpty(IsDoneLoadingPlayers, true);

                    Thread.Sleep(50);
                }

                // On cancellation the match state stays as it was, and the finally block still
                // resets the loading flags.
                if (cancelToken.IsCancellationRequested) return;

                Match.State = MatchStateV3.Loaded;

                _postLoadCancellationTokenSource = new CancellationTokenSource();
                ThreadPool.QueueUserWorkItem(s => PostLoadThread(_postLoadCancellationTokenSource.Token));
            }
            finally
            {
                SetLoadingSubscription(false, loadCommands);
                IsLoading = false;

                LoadingTimer.Stop();
                OnPropertyChanged(c => c.LoadingTimer);
                // The command availability depends on IsLoading and Match.State, so it is
                // re-evaluated after both may have changed.
                RelayCommand.FireCanExecuteChanged();
            }
        }

        private bool IsDoneLoadingPlayers() => Players.All(x => x.State == HostDeviceMatchState.Loaded);

        /// <summary>
        /// Loads one player outside the full load, such as a late join. IsLoading is set on the
        /// caller's thread so a second call is rejected at once, and the rest runs on a worker
        /// thread.
        /// </summary>
        public void LoadSinglePlayer(BattleQuestMatchPlayerViewModel matchPlayer)
        {
            if (IsLoading) return;

            IsLoading = true;

            ThreadPool.QueueUserWorkItem(s =>
            {
                LoadingTimer = Stopwatch.StartNew();

                // A player without equipment gets one automatically; if none is free the attempt
                // ends here.
                if (matchPlayer.AssignedEquipment == null && !AutoAssignEquipment(matchPlayer))
                {
                    IsLoading = false;
                    return;
                }

                var loadCommand = GetLoadCommand(matchPlayer);
                var loadCommands = new List<ServerGameInformationBattleQuestV3> { loadCommand };

                var startCommand = new ServerStartGame(matchPlayer.AssignedEquipment.HostAddress, 0)
                { SessionId = Match.SessionId };

                bool complete = false;

                try
                {
                    SetLoadingSubscription(true, loadCommands);
                    
                    matchPlayer.State = HostDeviceMatchState.Unknown;
                    var index = 0;
                    // Up to 10 load packets are sent 250 ms apart, about 2.5 seconds, until an
                    // acknowledgment moves the player out of Unknown; still Unknown afterwards
                    // means it gave up, and complete stays false.
                    while (index++ < 10 && matchPlayer.State == HostDeviceMatchState.Unknown)
                    {
                        loadCommand.Send();
                        Thread.Sleep(250);
                    }
                    if (matchPlayer.State == HostDeviceMatchState.Unknown) return;

                    index = 0;
                    // The start packet is repeated in the same way while the player reports
                    // Loading, with a countdown of 0.
                    while (index++ < 10 && matchPlayer.State == HostDeviceMatchState.Loading)
                    {
                        startCommand.Send();
                        Thread.Sleep(250);
                    }

                    complete = true;
                }
                finally
                {
                    SetLoadingSubscription(false, loadCommands);
                    IsLoading = false;

                    LoadingTimer.Stop();
                    OnPropertyChanged(c => c.LoadingTimer);
                    if (complete)
                    {
                        // Any earlier name broadcast is cancelled, and a new one then runs on this
                        // same worker thread, so the late player also receives all names.
                        _postLoadCancellationTokenSource?.Cancel();
                        _postLoadCancellationTokenSource = new CancellationTokenSource();
                        PostLoadThread(_postLoadCancellationTokenSource.Token);
                    }
                }
            });
        }

        private void SetLoadingSubscription(bool isSubscribed, List<ServerGameInformationBattleQuestV3> loadCommands)
        {
            _eventHub.ChangeSubscription<ClientAcknowledgment>(p => OnClientAcknowledgeLoad(p, loadCommands), isSubscribed);
        }
        
        /// <summary>
        /// Ignores acknowledgments outside loading. It maps the acknowledgment number to the load
        /// packet with that packet number, then maps that packet's destination to the player with
        /// that host address. Only Unknown players are promoted, so a later state is never
        /// overwritten by a repeated acknowledgment.
        /// </summary>
        private void OnClientAcknowledgeLoad(ClientAcknowledgment message, List<ServerGameInformationBattleQuestV3> loadCommands)
        {
            if (!IsLoading) return;

            var foundCommand = loadCommands.FirstOrDefault(x => x.PacketNumber == message.AcknowledgmentNumber);
            if (foundCommand == null) return;
            var foundPlayer = Players.FirstOrDefault(x => x.AssignedEquipment.HostAddress == foundCommand.DestinationAddress);
            if (foundPlayer == null) return;

            if (foundPlayer.State == HostDeviceMatchState.Unknown) foundPlayer.State = HostDeviceMatchState.Loaded;
        }

        /// <summary>
        /// Spreads status reports out as the roster grows: 10 players give 300 to 500 ms, and 40
        /// players give 600 to 1100 ms.
        /// </summary>
        private void SetStatusTime()
        {
            var count = Players.Count();
            StatusReportMinimumMilliseconds = Math.Max(300, 15 * count);
            StatusReportMaximumMilliseconds = StatusReportMinimumMilliseconds + 100 + count * 10;
        }

        /// <summary>
        /// Team ids are collected once and shared by every player's command instead of being
        /// rebuilt for each one.
        /// </summary>
        private List<ServerGameInformationBattleQuestV3> GetLoadCommands()
        {
            var teamIds = Match.Teams.Select(x => x.GameTeam.Id).ToArray();

            var loadCommands = Players.Select(x => GetLoadCommand(x, teamIds)).ToList();
            return loadCommands;
        }

        private ServerGameInformationBattleQuestV3 GetLoadCommand(BattleQuestMatchPlayerViewModel player, int[] teamIds = null)
        {
            teamIds = teamIds ?? Match.Teams.Select(x => x.GameTeam.Id).ToArray();
            
            var teamMapBitfield = new TeamMapBattleQuestV3BitField();
            teamMapBitfield.SetEnabledTeams(teamIds);
            // Outside Squadster the player's own team is marked friendly; in Squadster no team is
            // marked friendly.
            if (Match.Game.Type != GameModeType.Squadster) teamMapBitfield.SetFriendlyTeams(new[] { player.GamePlayer.TeamId });
            
            // This advances the shared counter, but the packet takes its session id from
            // Match.SessionId.
            UpdateSessionId();

            var loadCommand = new ServerGameInformationBattleQuestV3(player.AssignedEquipment.HostAddress)
            {
                GameBitField = new GameInformationBattleQuestV3BitField
                {
                    FireWhileSpawning = true,
                    ModifyCurrent = false,
                    RoleId = (byte)player.GamePlayer.RoleId
                },
                SessionId = Match.SessionId,
                TeamMap = teamMapBitfield,
                MinimumValidId = Players.Min(x => x.GunId),
                MaximumValidId = (byte)Math.Min(Players.Max(x => x.GunId) + 5, 0xFF),

                GameDurationSeconds = Match.Game.DurationSeconds > short.MaxValue ? (short)-1 : (short)Match.Game.DurationSeconds,
                TeamAndGunId = new TeamAndGunIdBitField
                {
                    TeamId = (byte)player.GamePlayer.TeamId,
                    GunId = player.GunId
                },
                StatusReportMinimumMilliseconds = StatusReportMinimumMilliseconds,
                StatusReportMaximumMilliseconds = StatusReportMaximumMilliseconds,

                Name = player.GamePlayer.Name
            };
            return loadCommand;
        }

        /// <summary>
        /// The first call seeds a random value from 1 to 255. Each call then adds one with byte
        /// wraparound and turns 0 into 1, so 255 is followed by 1 and the id is never 0.
        /// </summary>
        private static void UpdateSessionId()
        {
            if (LastSessionId == 0) LastSessionId = (byte)(RandomGenerator.Next(0, 255) + 1);
            LastSessionId = (byte)Math.Max(++LastSessionId, (byte)1);
        }

        /// <summary>
        /// Numbering restarts at StartingGunId for every team, so ids repeat across teams and are
        /// told apart by team id. A player given 250 pushes the counter to 251 and throws: starting
        /// at 240, ten players get 240 to 249 and the eleventh fails.
        /// </summary>
        private void AssignGunIds()
        {
            foreach (var team in Match.Teams)
            {
                var gunId = Parent.Options.StartingGunId;
                foreach (var player in team.Players)
                {
                    player.GunId = gunId++;
                    if (gunId > 250) throw new InvalidOperationException("GunId Has Exceed Its Limit. Too Many Ids On This Team, Please Contact support@vendor.example for a fix");
                }
            }
        }

        private void StartCountdown()
        {
            // The countdown may only begin from Loaded; the command's CanExecute checks the same
            // state.
            if (Match.State != MatchStateV3.Loaded) return;

            Match.State = MatchStateV3.CountingDown;

            CountdownTimer.Start();
        }
        
        private void CountdownTick(object sender, DurationDispatchTimerTickEventArgs e)
        {
            // Raised on each tick so bindings showing the remaining time refresh.
            OnPropertyChanged(x => x.CountdownTimer);

            // In the last 5 seconds each significant tick broadcasts a start packet carrying the
            // remaining milliseconds, so devices can time their own start.
            if (e.RemainingTimeSpan.TotalSeconds <= SecondsToNotifyDevicesOfStart && e.IsSignificantTick)
            {
                var startCommand = new ServerStartGame(unchecked((short)Match.SessionId), (int)e.RemainingTimeSpan.TotalMilliseconds);

                startCommand.Send();
            }

            // When the timer finishes (AutoStop is set), the match itself is started.
            if (e.IsFinished)
            {
                Match.Start();
            }
        }
        
        /// <summary>
        /// A countdown is aborted outright and devices are told to stop, whereas a running game is
        /// only shortened.
        /// </summary>
        private void Stop(int stopCountdownSeconds)
        {
            if (Match.State == MatchStateV3.CountingDown)
            {
                CountdownTimer.Stop();
                Match.State = MatchStateV3.Stopped;
                SendStopGame();
                Parent.ArmoryMonitor.StartPinger();
            }
            else if (Match.State == MatchStateV3.Started)
            {
                // shorten the game if it's not already going to be shortened
                if (Match.MatchTimer.RemainingTimeSpan.TotalSeconds <= stopCountdownSeconds) return;

                // For example, with 120 seconds left and a stop countdown of 10, the game ends in
                // 10 seconds.
                Match.MatchTimer.UpdateRemainingTime(TimeSpan.FromSeconds(stopCountdownSeconds));
            }
        }

        /// <summary>
        /// Returns a loaded but unstarted match to New, so it can be loaded again.
        /// </summary>
        private void CancelLoaded()
        {
            if (Match.State != MatchStateV3.Loaded) return;

            SendStopGame();
            
            Match.State = MatchStateV3.New;
            Parent.ArmoryMonitor.StartPinger();
        }

        private void SendStopGame()
        {
            // Sent three times, so a single lost packet does not leave a device running.
            var stopCommand = new ServerStopGame(unchecked((short)Match.SessionId));
            stopCommand.SendRepeated(3);
        }

        /// <summary>
        /// Three rounds send every name packet, 80 ms apart while Loaded and 260 ms otherwise, with
        /// a 5-second pause after each round. The loop returns once the match is Complete or
        /// Stopped or the token is cancelled, but the pauses themselves are not interrupted.
        /// </summary>
        private void PostLoadThread(CancellationToken cancelToken)
        {
            var postLoadCommands = GetPostLoadCommands();

            for (int i = 0; i < 3; i++)
            {
                foreach (var postLoadCommand in postLoadCommands)
                {
                    if (Match.State == MatchStateV3.Complete || Match.State == MatchStateV3.Stopped || cancelToken.IsCancellationRequested) return;
                    postLoadCommand.Send();
                    Thread.Sleep(Match.State == MatchStateV3.Loaded ? 80 : 260);
                }

                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// Packs player names into per-team packets. Players with blank names are skipped, and a
        /// name joins the first packet of its team that can take min(length, 14) more characters,
        /// otherwise a new packet is started; a 20-character name needs room for 14.
        /// </summary>
        private List<ServerNamesPostLoad> GetPostLoadCommands()
        {
            var postLoadCommands = new List<ServerNamesPostLoad>();

            foreach (var team in Match.Teams)
            {
                foreach (var player in team.Players.Where(x => !string.IsNullOrWhiteSpace(x.GamePlayer.Name)))
                {
                    var command = postLoadCommands.FirstOrDefault(x => x.TeamId == team.GameTeam.Id && x.GetMaxNameLengthToAdd() >= Math.Min(player.GamePlayer.Name.Length, 14));
                    if (command == null)
                    {
                        command = new ServerNamesPostLoad((byte)team.GameTeam.Id);
                        postLoadCommands.Add(command);
                    }

                    command.Names.Add(new ServerNamesPostLoad.NameData(player.GunId, player.GamePlayer.Name));
                }
            }

            return postLoadCommands;
        }
    }
}
