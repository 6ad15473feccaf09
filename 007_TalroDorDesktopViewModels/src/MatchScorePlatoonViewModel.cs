/*
 * Keeps platoon-mode scores for both sides of a match and drives the domination boxes over Zigbee
 * as platoons capture tubes and advance rounds. The constructor wraps each team of the left and
 * right groups in a ScorePlatoonViewModel and subscribes to its CapturedTube and RoundAdvanced
 * events. Those handlers queue box configuration commands and refresh the score details. Commands
 * go through a main sender collection. Between Init and Stop, each box that acknowledges a command
 * from it gets a follow-up command with all team colors through a second collection. Stop removes
 * these subscriptions, stops the platoon timers and sets every box back to TeamOne.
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
using System.Collections.ObjectModel;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchScorePlatoonViewModel : MatchScoreViewModel, IMatchScoreDominationViewModel
    {
        /// <summary>
        /// Distinct domination colors of every platoon on both sides, sent to a box after the main
        /// collection acknowledges a command to it.
        /// </summary>
        private readonly DominationBucketColor[] _allTeamColors;
        /// <summary>
        /// Carries only the follow-up configs queued by the acknowledgement handler; no handler is
        /// attached to its acknowledgements, so a follow-up never queues another one.
        /// </summary>
        private readonly ZigbeeHailCommandSenderCollection _resetZigbeeHailCommandSenderCollection = new ZigbeeHailCommandSenderCollection();
        /// <summary>
        /// Carries capture, round and stop configs, plus the config for a shooter who already holds
        /// a tube; its acknowledgements are handled only between Init and Stop.
        /// </summary>
        private readonly ZigbeeHailCommandSenderCollection _zigbeeHailCommandSenderCollection = new ZigbeeHailCommandSenderCollection();
        private readonly IShowEventService _showEventService = Container.GetObject<IShowEventService>();
        private readonly MatchStandardPageViewModel _matchStandardPageViewModel;
        private bool _disposed;

        public MatchScorePlatoonViewModel(MatchStandardPageViewModel matchStandardPageViewModel)
            : base(matchStandardPageViewModel.GameModeType, matchStandardPageViewModel.MatchType, matchStandardPageViewModel.LeftSideTeamGroup, matchStandardPageViewModel.RightSideTeamGroup)
        {
            _matchStandardPageViewModel = matchStandardPageViewModel;
            // BuildScorePlatoonViewModels is a lazy iterator, so the event subscriptions happen
            // here, while the collection constructor enumerates it, once per team.
            LeftScores = new ObservableCollection<ScorePlatoonViewModel>(BuildScorePlatoonViewModels(matchStandardPageViewModel.LeftSideTeamGroup));
            RightScores = new ObservableCollection<ScorePlatoonViewModel>(BuildScorePlatoonViewModels(matchStandardPageViewModel.RightSideTeamGroup));

            // Must run after both collections are assigned, because ScorePlatoonViewModels reads
            // LeftScores and RightScores; two teams sharing a color give one entry.
            _allTeamColors = ScorePlatoonViewModels.Select(x => x.MatchTeamViewModel.TeamColor.ToDominationBucketColor()).Distinct().ToArray();
        }

        public ObservableCollection<ScorePlatoonViewModel> LeftScores
        {
            get => GetValue(() => LeftScores);
            set => SetValue(() => LeftScores, value);
        }

        public ObservableCollection<ScorePlatoonViewModel> RightScores
        {
            get => GetValue(() => RightScores);
            set => SetValue(() => RightScores, value);
        }

        /// <summary>
        /// Yields the left platoons first, then the right ones, reading both properties anew on
        /// each enumeration.
        /// </summary>
        private IEnumerable<ScorePlatoonViewModel> ScorePlatoonViewModels
        {
            get
            {
                foreach (var scorePlatoonViewModel in LeftScores)
                {
                    yield return scorePlatoonViewModel;
                }

                foreach (var scorePlatoonViewModel in RightScores)
                {
                    yield return scorePlatoonViewModel;
                }
            }
        }

        /// <summary>
        /// Returns true only when the shooter's platoon takes the hit through Check.
        /// </summary>
        public bool StartDominationBox(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox, MatchEventBase matchEvent)
        {
            // A shooter who already holds a captured tube scores nothing here; instead the box is
            // queued a TeamOne config without beep, and false is returned.
            if (shooter.HasCapturedTube)
            {
                var r = new ServerDominationBucketConfig(dominationBox.ZigbeeAddress, DominationBucketColor.TeamOne, false);

                _zigbeeHailCommandSenderCollection.Add(r);

                return false;
            }

            // A shooter outside every platoon gives false with no change.
            var scorePlatoonViewModel = ScorePlatoonViewModels
                .FirstOrDefault(x => x.Contains(shooter));

            if (scorePlatoonViewModel == null)
            {
                return false;
            }

            scorePlatoonViewModel.Check(shooter, dominationBox);

            return true;
        }

        /// <summary>
        /// Ties return every team at the top score, e.g. points 5, 8, 8 return the two teams with
        /// 8; Max is computed now, but the Where runs only when the caller enumerates the result.
        /// </summary>
        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            var maxPoints = ScorePlatoonViewModels.Max(x => x.Points);

            return ScorePlatoonViewModels.Where(x => x.Points == maxPoints).Select(x => x.MatchTeamViewModel);
        }

        /// <summary>
        /// Sums platoon points per side, e.g. left platoons with 4 and 6 give LeftScore 10.
        /// </summary>
        public override MatchTeamScores MatchTeamScores()
        {
            var matchTeamScores = new MatchTeamScores
            {
                LeftScore = LeftScores.Sum(x => x.Points),
                RightScore = RightScores.Sum(x => x.Points)
            };

            return matchTeamScores;
        }

        /// <summary>
        /// Only the first platoon of each side is reported; if either side has none, only GameMode
        /// is set.
        /// </summary>
        public override MatchScoreDetails MatchScoreDetails()
        {
            var leftScorePlatoonViewModel = LeftScores.FirstOrDefault();
            var rightScorePlatoonViewModel = RightScores.FirstOrDefault();

            if (leftScorePlatoonViewModel == null || rightScorePlatoonViewModel == null)
            {
                return new MatchScoreDetails { GameMode = GameMode };
            }

            var matchScoreDetails = new MatchScoreDetails
            {
                GameMode = GameMode,
                PlatoonLeftCurrentRound = leftScorePlatoonViewModel.Round,
                PlatoonLeftCountdown = leftScorePlatoonViewModel.TimeRemaining.TotalSeconds <= 0 ? null : (int?)leftScorePlatoonViewModel.TimeRemaining.TotalSeconds,
                PlatoonLeftRoundProgress = new MatchProgress
                {
                    IsLeftTeam = true,
                    CurrentValue = leftScorePlatoonViewModel.CountPlayersCapturedATube,
                    MaximumValue = leftScorePlatoonViewModel.MatchTeamViewModel.Count,
                    TeamColor = leftScorePlatoonViewModel.MatchTeamViewModel.TeamColor.ToPhoneTeamColor(),
                    ShowTwoThirdsMarker = true
                },
                PlatoonRightCurrentRound = rightScorePlatoonViewModel.Round,
                PlatoonRightCountdown = rightScorePlatoonViewModel.TimeRemaining.TotalSeconds <= 0 ? null : (int?)rightScorePlatoonViewModel.TimeRemaining.TotalSeconds,
                PlatoonRightRoundProgress = new MatchProgress
                {
                    CurrentValue = rightScorePlatoonViewModel.CountPlayersCapturedATube,
                    MaximumValue = rightScorePlatoonViewModel.MatchTeamViewModel.Count,
                    TeamColor = rightScorePlatoonViewModel.MatchTeamViewModel.TeamColor.ToPhoneTeamColor(),
                    ShowTwoThirdsMarker = true
                }
            };

            return matchScoreDetails;
        }

        public override void Init()
        {
            base.Init();

            // Subscribed here rather than in the constructor, so follow-up commands start only
            // once the match is initialised.
            _zigbeeHailCommandSenderCollection.ZigbeeCommandAcknowledged += _zigbeeHailCommandSenderCollection_ZigbeeCommandAcknowledged;
        }

        public override void Stop()
        {
            base.Stop();

            _resetZigbeeHailCommandSenderCollection.Stop();
            // The handler is removed before the TeamOne reset below, so acknowledgements of that
            // reset queue no follow-up with all team colors.
            _zigbeeHailCommandSenderCollection.ZigbeeCommandAcknowledged -= _zigbeeHailCommandSenderCollection_ZigbeeCommandAcknowledged;

            ConfigureAllDominationBoxes(DominationBucketColor.TeamOne);

            // Unsubscribing keeps later captures or round changes from sending box commands after
            // the match has stopped.
            foreach (var scorePlatoonViewModel in ScorePlatoonViewModels)
            {
                scorePlatoonViewModel.CapturedTube -= ScorePlatoonViewModel_CapturedTube;
                scorePlatoonViewModel.RoundAdvanced -= ScorePlatoonViewModel_RoundAdvanced;
                scorePlatoonViewModel.StopTimer();
            }
        }

        /// <summary>
        ///     Protected implementation of Dispose pattern.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Repeated calls return early, so the sender collections are disposed once.
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                _zigbeeHailCommandSenderCollection.Dispose();
                _resetZigbeeHailCommandSenderCollection.Dispose();
            }

            _disposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// For the acknowledging box, queues a config with all team colors and no beep on the reset
        /// collection.
        /// </summary>
        private void _zigbeeHailCommandSenderCollection_ZigbeeCommandAcknowledged(object sender, ZigbeeCommandAcknowledgedEventArgs e)
        {
            _resetZigbeeHailCommandSenderCollection.Add(new ServerDominationBucketConfig(e.ZigbeeAddress, _allTeamColors, false));
        }

        /// <summary>
        /// Lazy: view models are created and subscribed only as the result is enumerated, so a
        /// second enumeration would build new instances with a second set of subscriptions.
        /// </summary>
        private IEnumerable<ScorePlatoonViewModel> BuildScorePlatoonViewModels(MatchTeamGroupViewModel matchTeamGroupViewModel)
        {
            var scorePlatoonViewModels = matchTeamGroupViewModel.Teams.Select(x => new ScorePlatoonViewModel(x));

            foreach (var scorePlatoonViewModel in scorePlatoonViewModels)
            {
                scorePlatoonViewModel.CapturedTube += ScorePlatoonViewModel_CapturedTube;
                scorePlatoonViewModel.RoundAdvanced += ScorePlatoonViewModel_RoundAdvanced;

                yield return scorePlatoonViewModel;
            }
        }

        /// <summary>
        /// Wraps a single color for the array overload below.
        /// </summary>
        private void ConfigureAllDominationBoxes(DominationBucketColor dominationBucketColor, bool beep = false)
        {
            ConfigureAllDominationBoxes(new[] { dominationBucketColor }, beep);
        }

        /// <summary>
        /// Queues one config per domination box of the page on the main collection, so while Init's
        /// subscription is active each acknowledgement also queues a follow-up.
        /// </summary>
        private void ConfigureAllDominationBoxes(DominationBucketColor[] dominationBucketColors, bool beep = false)
        {
            foreach (var dominationBox in _matchStandardPageViewModel.DominationBoxes)
            {
                _zigbeeHailCommandSenderCollection.Add(new ServerDominationBucketConfig(dominationBox.ZigbeeAddress, dominationBucketColors, beep));
            }
        }

        /// <summary>
        /// Only the captured box gets the capturing platoon's color, with a beep.
        /// </summary>
        private void ScorePlatoonViewModel_CapturedTube(object sender, PlatoonEventArgs e)
        {
            _zigbeeHailCommandSenderCollection.Add(new ServerDominationBucketConfig(e.DominationBox.ZigbeeAddress, e.DominationBucketColor, true));

            UpdateScoreDetails();
        }

        private void ScorePlatoonViewModel_RoundAdvanced(object sender, PlatoonEventArgs e)
        {
            // A round advance recolors every box with a beep, then notifies the show service if
            // one was resolved.
            ConfigureAllDominationBoxes(e.DominationBucketColor, true);

            _showEventService?.OnDominationTubeActivated(e.DominationBox);
            _showEventService?.OnRoundAdvanced(e.ScorePlatoonViewModel.MatchTeamViewModel, e.DominationBox);

            UpdateScoreDetails();
        }
    }
}
