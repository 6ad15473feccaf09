/*
 * Runs the rush game mode, where the attackers work through rush-target tubes one round at a time.
 * ScoreRushViewModel holds the round state and raises RoundAdvanced, CapturedTube and GameWon. The
 * handlers here turn those events into domination bucket color commands over Zigbee hail and into
 * show events. GameWon sets the flag that decides completion and the winners. StartMatch lights
 * the current round's tube, and Stop turns every domination box off.
 */
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.MatchEvents;
using TalroDor.Desktop.ViewModels.Shows;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Hits on domination boxes arrive through StartDominationBox.
    /// </summary>
    public class MatchScoreRushViewModel : MatchScoreViewModel, IMatchScoreDominationViewModel
    {
        #region Fields
        /// <summary>
        /// The colors of every team on both sides. Union drops duplicates, so two teams sharing a
        /// color give one entry.
        /// </summary>
        private readonly DominationBucketColor[] _allTeamColors;
        /// <summary>
        /// The first attacking team's color, used for captured and finished tubes.
        /// </summary>
        private readonly DominationBucketColor _attackingTeamColor;
        private readonly MatchStandardPageViewModel _matchStandardPageViewModel;
        /// <summary>
        /// Second sender used only for the all-team-colors configs built in the acknowledgement
        /// handler.
        /// </summary>
        private readonly ZigbeeHailCommandSenderCollection _resetZigbeeHailCommandSenderCollection = new ZigbeeHailCommandSenderCollection();
        private readonly ZigbeeHailCommandSenderCollection _zigbeeHailCommandSenderCollection = new ZigbeeHailCommandSenderCollection();
        private readonly IShowEventService _showEventService = PelbeNo.Common.Container.GetObject<IShowEventService>();
        private readonly string _attackingTeamName = DisplayResources.GameModeTeam_Attackers;
        private bool _disposed;
        /// <summary>
        /// Rush-target devices in the order they are passed to ScoreRushViewModel.
        /// </summary>
        private readonly IList<MatchHostDeviceViewModel> _orderedDominators;

        /// <summary>
        /// Set only by the GameWon handler.
        /// </summary>
        private bool _isGameWon;
        private MatchTeamGroupViewModel _attackingTeams;
        private MatchTeamGroupViewModel _defendingTeams;
        #endregion

        #region Constructor
        public MatchScoreRushViewModel(MatchStandardPageViewModel matchStandardPageViewModel)
            : base(matchStandardPageViewModel.GameModeType, matchStandardPageViewModel.MatchType, matchStandardPageViewModel.LeftSideTeamGroup, matchStandardPageViewModel.RightSideTeamGroup)
        {
            _matchStandardPageViewModel = matchStandardPageViewModel;
            // Roles are sorted by name before flattening, so devices of role "A" come before those
            // of role "B". Devices within one role keep their existing order.
            _orderedDominators = matchStandardPageViewModel.Teams
                .SelectMany(x => x.Roles)
                .OrderBy(x => x.Name)
                .SelectMany(x => x.MatchHostDevices)
                .Where(x => x.DeviceType == DeviceType.RushTarget)
                .ToList();


            // The same name test picks both groups. If the left side's first team carries the
            // localized attackers name, left attacks and right defends; otherwise it is the
            // reverse.
            _attackingTeams = matchStandardPageViewModel.LeftSideTeamGroup.Teams.First().Name == _attackingTeamName
                ? matchStandardPageViewModel.LeftSideTeamGroup
                : matchStandardPageViewModel.RightSideTeamGroup;

            _defendingTeams = matchStandardPageViewModel.LeftSideTeamGroup.Teams.First().Name == _attackingTeamName
                ? matchStandardPageViewModel.RightSideTeamGroup
                : matchStandardPageViewModel.LeftSideTeamGroup;


            // Only the first attacking team is passed to the round logic.
            ScoreRushViewModel = new ScoreRushViewModel(_attackingTeams.Teams.First(), _orderedDominators);
            ScoreRushViewModel.RoundAdvanced += ScoreRushViewModel_RoundAdvanced;
            ScoreRushViewModel.CapturedTube += ScoreRushViewMoel_CapturedTube;
            ScoreRushViewModel.GameWon += ScoreRushViewModel_GameWon;

            //allow setting all domination boxes at once during initialzation and end of game
            _allTeamColors = matchStandardPageViewModel.LeftSideTeamGroup.Teams.Select(x => x.TeamColor.ToDominationBucketColor())
                .Union(matchStandardPageViewModel.RightSideTeamGroup.Teams.Select(x => x.TeamColor.ToDominationBucketColor())).ToArray();

            // Computed once, so later color changes to the team don't affect tube colors.
            _attackingTeamColor = _attackingTeams.Teams.First().TeamColor.ToDominationBucketColor();
        }

        /// <summary>
        /// Completion depends only on the GameWon event.
        /// </summary>
        public override bool IsGameComplete()
        {
            return _isGameWon;
        }
        #endregion

        #region Properties

        public ScoreRushViewModel ScoreRushViewModel
        {
            get { return GetValue<MatchScoreRushViewModel, ScoreRushViewModel>(c => c.ScoreRushViewModel); }
            set { SetValue(() => ScoreRushViewModel, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every team in the winning group is returned. Without GameWon, the defenders win.
        /// </summary>
        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            return _isGameWon ? _attackingTeams.Teams : _defendingTeams.Teams;
        }

        /// <summary>
        /// A shooter that already has a captured tube is rejected at once. Otherwise Contains
        /// decides whether the shooter counts, and only then is Check called. The return value
        /// tells the caller whether the hit was accepted.
        /// </summary>
        public bool StartDominationBox(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox, MatchEventBase matchEvent)
        {
            if (shooter.HasCapturedTube)
                return false;

            bool dominationBoxIsOnCorrectTeam = ScoreRushViewModel.Contains(shooter);

            if (dominationBoxIsOnCorrectTeam)
                ScoreRushViewModel.Check(shooter, dominationBox);

            return dominationBoxIsOnCorrectTeam;
        }

        /// <summary>
        /// After the base start, the current round's tube turns red with a beep and the show
        /// service is told it is active.
        /// </summary>
        public override void StartMatch()
        {
            base.StartMatch();
            _zigbeeHailCommandSenderCollection.Add(new ServerDominationBucketConfig(ScoreRushViewModel.CurrentRound.DominationTube.ZigbeeAddress,
                                                 DominationBucketColor.Red,
                                                 true));
            _showEventService?.OnDominationTubeActivated(ScoreRushViewModel.CurrentRound.DominationTube);

        }

        /// <summary>
        /// Stops the reset sender and detaches the acknowledgement handler before queuing Off for
        /// every domination box on the main sender. The capture and round handlers are then
        /// detached and the score timer stops.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            _resetZigbeeHailCommandSenderCollection.Stop();
            _zigbeeHailCommandSenderCollection.ZigbeeCommandAcknowledged -= _zigbeeHailCommandSenderCollection_ZigbeeCommandAcknowledged;
            ConfigureAllDominationBoxes(DominationBucketColor.Off);
            ScoreRushViewModel.CapturedTube -= ScoreRushViewMoel_CapturedTube;
            ScoreRushViewModel.RoundAdvanced -= ScoreRushViewModel_RoundAdvanced;

            ScoreRushViewModel.StopTimer();
        }

        /// <summary>
        /// Wraps one color in an array for the array overload.
        /// </summary>
        private void ConfigureAllDominationBoxes(DominationBucketColor dominationBucketColor, bool beep = false)
        {
            ConfigureAllDominationBoxes(new[] { dominationBucketColor }, beep);
        }
        /// <summary>
        /// Uses the page's DominationBoxes rather than _orderedDominators, so every box on the page
        /// gets the same colors and beep flag.
        /// </summary>
        private void ConfigureAllDominationBoxes(DominationBucketColor[] dominationBucketColors, bool beep = false)
        {
            foreach (MatchHostDeviceViewModel dominationBox in _matchStandardPageViewModel.DominationBoxes)
            {
                _zigbeeHailCommandSenderCollection.Add(new ServerDominationBucketConfig(dominationBox.ZigbeeAddress, dominationBucketColors, beep));
            }
        }

        /// <summary>
        /// Builds a config for the acknowledged device with all team colors and no beep, queued on
        /// the reset sender.
        /// </summary>
        private void _zigbeeHailCommandSenderCollection_ZigbeeCommandAcknowledged(object sender, ZigbeeCommandAcknowledgedEventArgs e)
        {
            _resetZigbeeHailCommandSenderCollection.Add(new ServerDominationBucketConfig(e.ZigbeeAddress, _allTeamColors, false));
        }

        /// <summary>
        /// The current round's tube turns the attacking color with a beep, then the score display
        /// refreshes.
        /// </summary>
        private void ScoreRushViewMoel_CapturedTube(object sender, EventArgs e)
        {
            _zigbeeHailCommandSenderCollection.Add(new ServerDominationBucketConfig(ScoreRushViewModel.CurrentRound.DominationTube.ZigbeeAddress,
                                                    _attackingTeamColor,
                                                    true));

            UpdateScoreDetails();
        }
        /// <summary>
        /// Notify the next domination box and reset the previous domination box
        /// </summary>
        private void ScoreRushViewModel_RoundAdvanced(object sender, EventArgs e)
        {
            //deactivate old tube
            _zigbeeHailCommandSenderCollection.Add(new ServerDominationBucketConfig(ScoreRushViewModel.PreviousRound.DominationTube.ZigbeeAddress,
                                                   _attackingTeamColor.ToTeamColor().ToDominationBucketSolidColor(),
                                                   true));
            // The attacking color is converted to a team color and back to its solid bucket
            // variant, so the finished tube shows the attackers' solid color.
            _showEventService?.OnDominationTubeDeactivated(ScoreRushViewModel.PreviousRound.DominationTube);

            //activate new tube
            _zigbeeHailCommandSenderCollection.Add(new ServerDominationBucketConfig(ScoreRushViewModel.CurrentRound.DominationTube.ZigbeeAddress,
                                                   DominationBucketColor.Red,
                                                   true));

            _showEventService?.OnDominationTubeActivated(ScoreRushViewModel.CurrentRound.DominationTube);
            // The show service is told about the round change together with the first attacking
            // team and the new tube.
            _showEventService?.OnRoundAdvanced(_attackingTeams.Teams.First(), ScoreRushViewModel.CurrentRound.DominationTube);
            UpdateScoreDetails();
        }

        private void ScoreRushViewModel_GameWon(object sender, EventArgs e)
        {
            // Once set, IsGameComplete returns true and the attackers are reported as winners.
            _isGameWon = true;
        }


        /// <summary>
        /// The _disposed flag makes repeat calls do nothing. Both senders are disposed only when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                _zigbeeHailCommandSenderCollection.Dispose();
                _resetZigbeeHailCommandSenderCollection.Dispose();
            }

            _disposed = true;

            base.Dispose(disposing);
        }

        /// <summary>
        /// The countdown truncates, so 12.7 s remaining gives 12, while 0 or negative gives null
        /// and no countdown is shown. Round progress is the number of players who captured the
        /// current tube out of the attacking team's count, shown with a two-thirds marker.
        /// </summary>
        public override MatchScoreDetails MatchScoreDetails()
        {
            //no countdown once the round time has run out
            int? countdown = ScoreRushViewModel.CurrentRound.TimeRemaining.TotalSeconds > 0
                ? (int)ScoreRushViewModel.CurrentRound.TimeRemaining.TotalSeconds
                : (int?)null;

            // The tube device's PlayerName serves as the round name.
            string tubeName = ScoreRushViewModel.CurrentRound?.DominationTube?.PlayerName;

            return new MatchScoreDetails
            {
                GameMode = GameMode,
                RushCurrentRound = (int)ScoreRushViewModel.CurrentRound.RoundNumber,
                RushCountdown = countdown,
                RushRoundName = tubeName,
                RushRoundProgress = new MatchProgress
                {
                    CurrentValue = ScoreRushViewModel.CountPlayersCapturedCurrentTube,
                    MaximumValue = (int)ScoreRushViewModel.AttackingTeam.Count,
                    TeamColor = ScoreRushViewModel.AttackingTeam.TeamColor.ToPhoneTeamColor(),
                    ShowTwoThirdsMarker = true
                }
            };
        }
        #endregion
    }
}
