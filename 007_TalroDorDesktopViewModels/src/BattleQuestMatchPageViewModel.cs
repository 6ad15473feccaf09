/*
 * Runs one Battle Quest match. It builds team view models from the game's players, runs a
 * countdown timer, broadcasts start and stop commands over the Zigbee hail network, and turns
 * incoming client messages into player updates and match events. Start subscribes to the event hub
 * and then sends the start command. Stop is called directly or when the timer finishes; it sends
 * stop and peer-report messages on a worker thread, then unsubscribes and marks the match
 * dismissed. Notifications are timestamped when added and pruned on every timer tick.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Extensions;
using TalroDor.Desktop.ViewModels.Extensions;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.MatchEventsBq;
using TalroDor.Desktop.ViewModels.Shows;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using Languages = PelbeNo.Common.Languages;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestMatchPageViewModel : IcePageViewModel<BattleQuestMatchPageViewModel>
    {
        /// <summary>
        /// RemoveOldNotifications runs on each timer tick, so a notification stays visible for
        /// about four seconds plus up to one tick interval.
        /// </summary>
        private const int NotificationDisplayMilliseconds = 4000;
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();

        public BattleQuestMatchPageViewModel(BattleQuestGameViewModel game, byte sessionId)
            : base(Languages.DisplayResources.BattleQuest, IcePageType.Page_BqMatch)
        {
            SessionId = sessionId;
            Game = game;

            // With no configured minimum, int.MaxValue is used, and no realistic remaining time
            // exceeds it, so HideMatchTimer stays false and the timer is shown.
            MinimumMinutesToDisplayMatchTimer = Options.MinimumMinutesToDisplayMatchTimer ?? int.MaxValue;

            Notifications = new ObservableCollection<INotificationMessage>();

            // Game is assigned above because LoadTeams reads Game.Players and the options reached
            // through Game.Parent.Parent.
            LoadTeams();

            // The countdown length comes from the game, so 600 seconds gives a ten-minute match.
            // The timer does not run until Start is called.
            MatchTimer = new DurationDispatchTimer
            {
                Duration = TimeSpan.FromSeconds(Game.DurationSeconds)
            };

            MatchTimer.Tick += MatchTimerTick;
        }

        public byte SessionId
        {
            get => GetValue<byte>(c => c.SessionId);
            set => SetValue(c => c.SessionId, value);
        }

        public BattleQuestGameViewModel Game
        {
            get => GetValue<BattleQuestGameViewModel>(c => c.Game);
            set => SetValue(c => c.Game, value);
        }

        public IShowEventService ShowEventService
        {
            get => GetValue<IShowEventService>(c => c.ShowEventService);
            set => SetValue(c => c.ShowEventService, value);
        }

        public BattleQuestOptionsViewModel Options =>
            Game.Parent.Parent.Options;

        public DurationDispatchTimer MatchTimer { get; }

        public ObservableCollection<BattleQuestMatchTeamViewModel> Teams
        {
            get => GetValue<ObservableCollection<BattleQuestMatchTeamViewModel>>(c => c.Teams);
            set => SetValue(c => c.Teams, value);
        }

        public IEnumerable<BattleQuestMatchPlayerViewModel> Players =>
            Teams.SelectMany(x => x.Players);

        public MatchStateV3 State
        {
            get => GetValue<MatchStateV3>(c => c.State);
            set => SetValue(c => c.State, value);
        }

        public int MinimumMinutesToDisplayMatchTimer
        {
            get => GetValue<int>(c => c.MinimumMinutesToDisplayMatchTimer);
            // Changing the minimum also raises a change notification for HideMatchTimer, because
            // that computed property depends on it.
            set => SetValue(c => c.MinimumMinutesToDisplayMatchTimer, value,
                c => c.HideMatchTimer);
        }

        /// <summary>
        /// For example, with a minimum of 5, the timer is hidden at 7.5 minutes remaining and shown
        /// at 4.9. Bindings only re-read this on significant ticks or when the minimum changes.
        /// </summary>
        public bool HideMatchTimer =>
            MatchTimer.RemainingTimeSpan.TotalMinutes > MinimumMinutesToDisplayMatchTimer;

        public ObservableCollection<INotificationMessage> Notifications
        {
            get => GetValue<ObservableCollection<INotificationMessage>>(c => c.Notifications);
            set => SetValue(c => c.Notifications, value);
        }

        private void LoadTeams()
        {
            var options = Game.Parent.Parent.Options;

            // Teams appear in the order their ids first occur among the players. First throws if a
            // player's team id has no matching configured team.
            var teams = Game.Players
                .Select(x => x.TeamId)
                .Distinct()
                .Select(id => options.Teams.First(team => team.Id == id))
                .Select(x => new BattleQuestMatchTeamViewModel(x));

            Teams = new ObservableCollection<BattleQuestMatchTeamViewModel>(teams);

            // Add each player to its team
            foreach (var team in Teams)
            {
                team.AddPlayers(Game.Players.Where(x => x.TeamId == team.GameTeam.Id));
            }
        }

        public void Start()
        {
            // This guard keeps a repeated Start from subscribing the handlers twice or resending
            // the start command.
            if (State == MatchStateV3.Started)
            {
                return;
            }

            State = MatchStateV3.Started;

            // Handlers are subscribed before the start command is queued, so client replies to the
            // broadcast, such as ClientEventStartGame, are not missed.
            ChangeEventSubscription(true);
            SendStartMessages();

            MatchTimer.Start();
        }

        private void MatchTimerTick(object sender, DurationDispatchTimerTickEventArgs e)
        {
            // Raising MatchTimer on every tick makes bound views redraw the remaining time.
            OnPropertyChanged(x => x.MatchTimer);
            RemoveOldNotifications();

            if (e.IsSignificantTick)
            {
                OnPropertyChanged(c => c.HideMatchTimer);
            }

            if (e.IsFinished)
            {
                Stop();
            }
        }

        public void Stop()
        {
            // State becomes Finished synchronously below, so a second call returns here. That
            // covers a tick that finishes after a manual Stop.
            if (State != MatchStateV3.Started)
            {
                return;
            }

            State = MatchStateV3.Finished;

            // The remaining shutdown runs on a thread-pool worker, so the caller, possibly the
            // timer's tick handler, is not blocked by the sends or the three-second wait.
            ThreadPool.QueueUserWorkItem((s) =>
            {
                MatchTimer.Stop();
                SendStopMessages();

                SendPeerReportMessages();
                // Handlers stay subscribed during this pause, so client events that arrive in
                // these three seconds are still processed before unsubscribing.
                Thread.Sleep(TimeSpan.FromSeconds(3));

                ChangeEventSubscription(false);
                State = MatchStateV3.Dismissed;

                UiThread.Invoke(() =>
                {
                });

                RelayCommand.FireCanExecuteChanged();

                // Once the match is dismissed, the armory monitor's pinger is started again.
                Game.Parent.Parent.ArmoryMonitor.StartPinger();
            });
        }

        private void SendPeerReportMessages()
        {
            ThreadPool.QueueUserWorkItem((ss) =>
            {
                Thread.Sleep(100);

                // Only players whose assigned device type is a peer-report device get an end-game
                // report. It carries their kill and hit counts cast to short, so counts above
                // 32767 would wrap.
                Players.Where(x => x.AssignedEquipment.DeviceType.IsPeerReportDevice())
                               .ToList()
                               .ForEach(x => new ServerHostPeerReportEvent(
                                   x.AssignedEquipment.HostAddress,
                                   CommandEventType.EndGame,
                                   0,
                                   (short)x.Kills,
                                   (short)x.Hits,
                                   (short)0).SendRepeated(50, 3)
                               );
            });
        }

        private void SendStartMessages()
        {
            ThreadPool.QueueUserWorkItem((s) =>
            {
                // The byte session id is widened to short for the start command.
                new ServerStartGame((short)SessionId, 0).SendRepeated();
            });
        }

        public void SendStopMessages()
        {
            ThreadPool.QueueUserWorkItem((s) =>
            {
                new ServerStopGame((short)SessionId).SendRepeated(20, 10);
            });
        }

        private BattleQuestMatchPlayerViewModel FindPlayer(ZigbeeHailMessage message)
        {
            // Returns null when no player's equipment has the message's source address. Every
            // handler ignores such messages.
            var player = Players.FirstOrDefault(x => x.AssignedEquipment.HostAddress == message.SourceAddress);

            return player;
        }

        private BattleQuestMatchPlayerViewModel FindPlayer(int teamId, int gunId)
        {
            // Matches the attacker by the team id and gun id decoded from the infrared shot id.
            return Players.FirstOrDefault(x => x.GamePlayer.TeamId == teamId && x.GunId == gunId);
        }

        protected void ChangeEventSubscription(bool subscribe)
        {
            // The same method both subscribes and unsubscribes, so Start and Stop always touch an
            // identical set of handlers.
            _eventHub.ChangeSubscription<ClientIrTacticalStatus>(OnClientStatus, subscribe);

            _eventHub.ChangeSubscription<ClientEventStartGame>(OnClientEventStartGame, subscribe);

            // Hits, Healed, Kills
            _eventHub.ChangeSubscription<ClientEventHit>(OnClientEventHitOrHealedOrKilled, subscribe);
            // Hit, healed and killed messages share one handler, which works on their common
            // ClientEventHitBase type.
            _eventHub.ChangeSubscription<ClientEventHealed>(OnClientEventHitOrHealedOrKilled, subscribe);
            _eventHub.ChangeSubscription<ClientEventKilled>(OnClientEventHitOrHealedOrKilled, subscribe);

            _eventHub.ChangeSubscription<ClientEventRespawned>(OnClientEventRespawned, subscribe);
        }

        private void OnClientStatus(ClientIrTacticalStatus message)
        {
            var player = FindPlayer(message);

            if (player == null)
            {
                return;
            }

            // Only the device with id 0 is read for ammo and shot count. Statuses without it
            // change nothing.
            var gun = message.Devices.FirstOrDefault(x => x.DeviceId == 0); // Gun

            if (gun == null)
            {
                return;
            }

            player.Ammo = gun.GunMagAmount;
            player.ShotsFired = gun.ShotCount;
        }

        private void OnClientEventStartGame(ClientEventStartGame message)
        {
            var player = FindPlayer(message);

            if (player == null)
            {
                return;
            }

            // A start-game acknowledgement resets the player as respawned and marks their
            // equipment as Assigned.
            player.Respawned();
            player.AssignedEquipment.Status = BattleQuestArmoryItemStatus.Assigned;
        }

        private void OnClientEventHitOrHealedOrKilled(ClientEventHitBase message)
        {
            var player = FindPlayer(message);

            if (player == null)
            {
                return;
            }

            // The shooter id is widened to ulong and split into fields carrying team, gun, damage
            // type and the friend and enemy damage values.
            var bitField = ((ulong)message.ShotById).CreateBitField<InfraredFullIdBitField>();

            // Shots whose damage type is not damage are dropped here, before any attacker lookup.
            if (!bitField.DamageType.IsDamage())
            {
                return;
            }

            var attackerPlayer = FindPlayer(bitField.TeamId, bitField.GunId);

            if (attackerPlayer == null)
            {
                // The attacking player is unknown.
                return;
            }

            // The game type decides whether same-team damage counts as friendly. That choice
            // selects FriendValue or EnemyValue for the damage amount.
            var isFriendlyDamage = Game.Type.IsFriendlyDamage(player.GamePlayer.TeamId, attackerPlayer.GamePlayer.TeamId);
            var damage = bitField.DamageType.ToDamageValue(isFriendlyDamage ? bitField.FriendValue : bitField.EnemyValue);
            // Kills use the same hit event, flagged by the incoming message type rather than a
            // separate event class.
            var isKill = message is ClientEventKilled;
            var matchEvent = new MatchEventBqHit(this, player, message.EventIndex, message.SecondsFromStart, damage, message.HitLocation, attackerPlayer.AssignedEquipment.DeviceType, attackerPlayer, isKill);

            ExecuteMatchEvent(matchEvent);
        }

        private void OnClientEventRespawned(ClientEventRespawned message)
        {
            var player = FindPlayer(message);

            if (player == null)
            {
                return;
            }

            // A respawn marks the equipment Assigned before the respawn event is recorded.
            player.AssignedEquipment.Status = BattleQuestArmoryItemStatus.Assigned;

            var matchEvent = new MatchEventBqRespawn(this, player, message.EventIndex, message.SecondsFromStart);

            ExecuteMatchEvent(matchEvent);
        }

        private void ExecuteMatchEvent(MatchEventBqBase matchEvent)
        {
            // The lock makes the check-then-add step atomic across handler threads, so two copies
            // of the same event cannot both pass the duplicate test.
            lock (this)
            {
                // Clients may send an event more than once. An event that matches one already in
                // the affected player's history is skipped.
                if (matchEvent.AffectedPlayer.MatchEvents.Any(x => x.IsMatchingExecutedEvent(matchEvent)))
                {
                    return;
                }

                // Execute runs before the event is added, so an exception in Execute leaves it
                // unrecorded, and a later copy can try again.
                matchEvent.Execute();

                matchEvent.AffectedPlayer.MatchEvents.Add(matchEvent);
            }
        }

        public void AddNotification(INotificationMessage message)
        {
            // Notifications are stamped with local time and inserted at index 0, so the newest is
            // listed first.
            message.InsertedOn = DateTime.Now;
            Notifications.InsertOnUi(0, message);
        }

        public void RemoveOldNotifications()
        {
            // For example, at 12:00:10.000 the cutoff is 12:00:06.000, and anything inserted
            // earlier is removed.
            var cutOff = DateTime.Now.AddMilliseconds(-NotificationDisplayMilliseconds);

            // Removals iterate over a ToList snapshot, because removing items while enumerating
            // the live collection would throw.
            foreach (var messageToRemove in Notifications.Where(x => x.InsertedOn < cutOff).ToList())
            {
                Notifications.RemoveOnUi(messageToRemove);
            }
        }
    }
}
