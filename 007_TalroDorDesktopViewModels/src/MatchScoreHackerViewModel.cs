/*
 * Runs the hacker game mode. All server-target devices are gathered and handed to a
 * ScoreHackerViewModel along with the hacking and defending teams. This class forwards hits to it
 * and turns its hacked and deactivated events into Zigbee hail commands for the targets, plus show
 * events. A timer also resends one target's expected state per tick. Stop switches every target
 * off, detaches the handlers and stops the main sender a second later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.MatchEvents;
using TalroDor.Desktop.ViewModels.Shows;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Extensions;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Common;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Hits on server targets reach this class through WirelessTargetHit. The base class receives
    /// both side team groups.
    /// </summary>
    public class MatchScoreHackerViewModel : MatchScoreViewModel, IMatchScoreWirelessTargetViewModel
    {
        #region Fields

        /// <summary>
        /// Kept so the timer tick can check whether the match is live.
        /// </summary>
        private readonly MatchStandardPageViewModel _match;
        /// <summary>
        /// Main sender for event-driven commands: the start configuration, hacked and deactivated
        /// states, and the end-of-match off configuration.
        /// </summary>
        private readonly ZigbeeHailCommandSenderCollection _zigbeeHailCommandSenderCollection = new ZigbeeHailCommandSenderCollection();
        /// <summary>
        /// A separate sender for periodic refreshes, so Stop can halt refreshes at once while the
        /// main sender runs for another second.
        /// </summary>
        private readonly ZigbeeHailCommandSenderCollection _updateTargetStateCommandSender = new ZigbeeHailCommandSenderCollection();
        /// <summary>
        /// Every device of type ServerTarget across all teams' roles. It is fixed at construction
        /// and shared by the timer, the configure loop and the score view model.
        /// </summary>
        private readonly IList<MatchHostDeviceViewModel> _allTargets;
        private readonly System.Threading.Timer _targetUpdateTimer;
        private readonly IShowEventService _showEventService = PelbeNo.Common.Container.GetObject<IShowEventService>();
        private readonly string _hackingTeamName = DisplayResources.GameModeTeam_Hackers;
        /// <summary>
        /// Position in the address-ordered target list that the next timer tick refreshes.
        /// </summary>
        private int _targetUpdateIndex;
        private bool _disposed;

        #endregion

        #region Constructor

        public MatchScoreHackerViewModel(MatchStandardPageViewModel matchStandardPageViewModel)
            : base(matchStandardPageViewModel.GameModeType, matchStandardPageViewModel.MatchType, matchStandardPageViewModel.LeftSideTeamGroup, matchStandardPageViewModel.RightSideTeamGroup)
        {
            _match = matchStandardPageViewModel;
            _allTargets = matchStandardPageViewModel.Teams
                .SelectMany(x => x.Roles)
                .SelectMany(x => x.MatchHostDevices)
                .Where(x => x.DeviceType == DeviceType.ServerTarget)
                .ToList(); ;

            //decide which team is the hackers and which are the defenders
            bool leftSideIsHacker = matchStandardPageViewModel.LeftSideTeamGroup.Teams.First().Name == _hackingTeamName;

            // The hackers are found by comparing the left group's first team name with the
            // localized hackers name. If it doesn't match, the right side hacks. Each side
            // contributes only its first team.
            MatchTeamViewModel hackingTeam = leftSideIsHacker
                ? matchStandardPageViewModel.LeftSideTeamGroup.Teams.First()
                : matchStandardPageViewModel.RightSideTeamGroup.Teams.First();

            MatchTeamViewModel defendingTeam = leftSideIsHacker
                ? matchStandardPageViewModel.RightSideTeamGroup.Teams.First()
                : matchStandardPageViewModel.LeftSideTeamGroup.Teams.First();

            // The score logic lives in ScoreHackerViewModel; this class reacts to its events and
            // forwards hits to it.
            ScoreHackerViewModel = new ScoreHackerViewModel(
                _allTargets,
                matchStandardPageViewModel,
                matchStandardPageViewModel.TotalMatchDurationSeconds,
                hackingTeam,
                defendingTeam,
                leftSideIsHacker);

            ScoreHackerViewModel.TargetHacked += ScoreHackerViewModel_TargetHacked;
            ScoreHackerViewModel.TargetDeactivated += ScoreHackerViewModel_TargetDeactivated;

            // Queues a start config for every target: no hit timeout, LED blink with parameter 0,
            // speaker off. It also resets each target's IsHacked to false.
            ConfigureAllWirelessTargets(uint.MaxValue, LEDMode.Blink, SpeakerMode.Disabled, 0);

            //a timer used to ensure all targets are in the correct state.  This will trigger any wireless targets that are out of alignment with the current game state
            _targetUpdateTimer = new System.Threading.Timer(TargetUpdateTimerTick, null, 0, 60000 / _allTargets.Count); //catch up on all targets every minute
        }

        /// <summary>
        /// The timer fires at once and then every 60000 / target-count ms, refreshing one target
        /// per tick so the list is covered about once a minute. With 6 targets the period is 10000
        /// ms; with 7 it is 8571 ms after integer division. It runs on a thread-pool thread.
        /// </summary>
        private void TargetUpdateTimerTick(Object state)
        {
            // Wrapping before the lookup keeps the index within 0..Count-1, since the target list
            // never changes size.
            if (_targetUpdateIndex >= _allTargets.Count)
                _targetUpdateIndex = 0; //start iterating through all targets again

            // Outside a live match nothing is sent, but the index still advances below.
            if (_match.IsLiveMatch)
            {
                try
                {
                    // The list is sorted by ZigbeeAddress on each tick, so the index follows
                    // address order. For example, index 2 is always the third-lowest address.
                    MatchHostDeviceViewModel target = _allTargets
                        .OrderBy(x => x.ZigbeeAddress)
                        .ToList()
                        [_targetUpdateIndex];

                    // Resends the state that matches target.IsHacked: blinking if hacked, LED off
                    // if deactivated. The speaker is muted so refreshes don't play the startup
                    // tone that event-driven commands use.
                    ServerTargetConfig config = ModifyConfigForUpdateTimer(target.IsHacked ? HackedConfig(target.ZigbeeAddress) : DeactivatedConfig(target.ZigbeeAddress));

                    _updateTargetStateCommandSender.Add(config);
                }
                catch (Exception)
                {
                    //do nothing, probably the live match just finished
                }
            }

            _targetUpdateIndex++;
        }
        #endregion

        #region Properties

        public ScoreHackerViewModel ScoreHackerViewModel
        {
            get { return GetValue<MatchScoreHackerViewModel, ScoreHackerViewModel>(c => c.ScoreHackerViewModel); }
            set { SetValue(() => ScoreHackerViewModel, value); }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Hacked look: LED blink with parameter uint.MaxValue and a startup tone. Hits are
        /// accepted from any source with no timeout, and acknowledgement is required.
        /// </summary>
        private ServerTargetConfig HackedConfig(string zigbeeAddress)
        {
            return new ServerTargetConfig(zigbeeAddress)
            {
                SessionId = 0,
                AcceptHitsFromUnknownSource = true,
                ContinueAcceptingHits = true,
                AcceptHitsTimeoutMs = uint.MaxValue,
                StartLEDMode = LEDMode.Blink,
                StartLEDParameter = uint.MaxValue,
                StartSpeakerMode = SpeakerMode.StartupTone,
                StartSpeakerParameter = 1,
                RequiresAcknowledgement = true //confirm the command was received
            };
        }

        /// <summary>
        /// Same as HackedConfig except the LED is disabled with parameter 0, which marks a
        /// deactivated target.
        /// </summary>
        private ServerTargetConfig DeactivatedConfig(string zigbeeAddress)
        {
            return new ServerTargetConfig(zigbeeAddress)
            {
                SessionId = 0,
                AcceptHitsFromUnknownSource = true,
                ContinueAcceptingHits = true,
                AcceptHitsTimeoutMs = uint.MaxValue,
                StartLEDMode = LEDMode.Disabled,
                StartLEDParameter = 0,
                StartSpeakerMode = SpeakerMode.StartupTone,
                StartSpeakerParameter = 1,
                RequiresAcknowledgement = true //confirm the command was received
            };
        }

        /// <summary>
        /// Changes the given config in place and returns the same object; it is only applied to
        /// newly built configs.
        /// </summary>
        private ServerTargetConfig ModifyConfigForUpdateTimer(ServerTargetConfig config)
        {
            config.StartSpeakerMode = SpeakerMode.Disabled;
            return config;
        }
        /// <summary>
        /// Pushes the hacked config through the main sender, reports the capture and then the
        /// activation to the show service, and refreshes the score details.
        /// </summary>
        private void ScoreHackerViewModel_TargetHacked(object sender, HackerEventArgs e)
        {
            ServerTargetConfig config = HackedConfig(e.Target.ZigbeeAddress);

            _zigbeeHailCommandSenderCollection.Add(config);
            _showEventService?.OnTargetCaptured(e.Shooter, e.Target);
            _showEventService?.OnTargetActivated(e.Target);

            UpdateScoreDetails();
        }

        /// <summary>
        /// Mirror of the hacked handler for a target set back to deactivated. The show service gets
        /// a capture, then a deactivation.
        /// </summary>
        private void ScoreHackerViewModel_TargetDeactivated(object sender, HackerEventArgs e)
        {
            ServerTargetConfig config = DeactivatedConfig(e.Target.ZigbeeAddress);

            _zigbeeHailCommandSenderCollection.Add(config);
            _showEventService?.OnTargetCaptured(e.Shooter, e.Target);
            _showEventService?.OnTargetDeactivated(e.Target);

            UpdateScoreDetails();
        }

        /// <summary>
        /// Returns a single winner. The hackers win once upload points reach the maximum; otherwise
        /// the defenders win, including when the match ends earlier.
        /// </summary>
        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            return new[] { ScoreHackerViewModel.CurrentUploadPoints >= ScoreHackerViewModel.MaxUploadPoints
                ? ScoreHackerViewModel.Hackers
                : ScoreHackerViewModel.Defenders };
        }

        /// <summary>
        /// The game ends only when upload points reach MaxUploadPoints.
        /// </summary>
        public override bool IsGameComplete()
        {
            return ScoreHackerViewModel.CurrentUploadPoints >= ScoreHackerViewModel.MaxUploadPoints;
        }

        /// <summary>
        /// Contains is given the inverse of target.IsHacked plus the shooter. When it returns
        /// false, the hit is ignored and no score message is shown. When it returns true, Check
        /// records the hit and the shooter gets a score notification.
        /// </summary>
        public bool WirelessTargetHit(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target, MatchEventBase matchEvent)
        {
            //make sure the target hacking state and the targeting team are compatible
            bool isCorrectTeamAndState = ScoreHackerViewModel.Contains(!target.IsHacked, shooter);

            if (isCorrectTeamAndState)
            {
                ScoreHackerViewModel.Check(shooter, target);
                matchEvent.ScoreNotificationMessage(shooter);
            }

            return isCorrectTeamAndState;
        }

        /// <summary>
        /// The refresh sender stops first, so no periodic state is resent. Every target is then
        /// queued a zero timeout with LED off on the main sender. The handlers are detached so
        /// later score events send nothing, and the score timer halts.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            _updateTargetStateCommandSender.Stop();
            ConfigureAllWirelessTargets(0, LEDMode.Disabled, SpeakerMode.Disabled, 0);
            ScoreHackerViewModel.TargetHacked -= ScoreHackerViewModel_TargetHacked;
            ScoreHackerViewModel.TargetDeactivated -= ScoreHackerViewModel_TargetDeactivated;
            ScoreHackerViewModel.StopTimer();

            //wait a bit to make sure deactivate commands are sent before stopping
            Task.Run(async () =>
            {
                // The one-second delay gives the main sender time to deliver the off commands
                // before it is stopped. Stop itself returns without waiting.
                await Task.Delay(1000);
                _zigbeeHailCommandSenderCollection.Stop();
            });
        }

        /// <summary>
        /// The _disposed flag makes repeat calls do nothing. The senders are disposed only when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                _zigbeeHailCommandSenderCollection.Dispose();
                _updateTargetStateCommandSender.Dispose();
            }

            _disposed = true;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds one config per target from the arguments, with session 0, speaker parameter 1 and
        /// acknowledgement required. It is used at construction (blink, unlimited timeout) and at
        /// Stop (off, zero timeout).
        /// </summary>
        private void ConfigureAllWirelessTargets(uint acceptHitsTimeoutMS, LEDMode startLEDMode, SpeakerMode startSpeakerMode, uint startLEDParameter)
        {
            foreach (MatchHostDeviceViewModel target in _allTargets)
            {
                //hail clients start off in a deactivated state
                target.IsHacked = false;

                _zigbeeHailCommandSenderCollection.Add(new ServerTargetConfig(target.ZigbeeAddress)
                {
                    SessionId = 0,
                    AcceptHitsFromUnknownSource = true,
                    ContinueAcceptingHits = true,
                    AcceptHitsTimeoutMs = acceptHitsTimeoutMS,
                    StartLEDMode = startLEDMode,
                    StartLEDParameter = startLEDParameter,
                    StartSpeakerMode = startSpeakerMode,
                    StartSpeakerParameter = 1,
                    RequiresAcknowledgement = true //confirm the command was received
                });
            }
        }

        public override void Init()
        {
            base.Init();
            // The acknowledgement handler is attached to the main sender after the base
            // initialization.
            _zigbeeHailCommandSenderCollection.ZigbeeCommandAcknowledged += _zigbeeHailCommandSenderCollection_ZigbeeCommandAcknowledged;
        }

        private void _zigbeeHailCommandSenderCollection_ZigbeeCommandAcknowledged(object sender, ZigbeeCommandAcknowledgedEventArgs e)
        {
        }

        /// <summary>
        /// Defenders are always reported as the left team color and hackers as the right, whichever
        /// side they occupy. The upload bar shows a percentage of MaxUploadPoints, cast to int.
        /// </summary>
        public override MatchScoreDetails MatchScoreDetails()
        {
            return new MatchScoreDetails
            {
                LeftTeamColor = ScoreHackerViewModel.Defenders.TeamColor,
                RightTeamColor = ScoreHackerViewModel.Hackers.TeamColor,
                HackerHackedTargets = ScoreHackerViewModel.HackedTargetCount,
                HackerDeactivatedTargets = ScoreHackerViewModel.DeactivatedTargetCount,

                HackerUploadState = new MatchProgress
                {
                    CurrentValue = ScoreHackerViewModel.CurrentUploadPoints,
                    MaximumValue = (int)ScoreHackerViewModel.MaxUploadPoints,
                    ProgressCount = ScoreHackerViewModel.UploadProgressPerTick,
                    TeamColor = ScoreHackerViewModel.Hackers.TeamColor.ToPhoneTeamColor(),
                    ShowPercentage = true
                },
            };
        }
        #endregion

    }
}
