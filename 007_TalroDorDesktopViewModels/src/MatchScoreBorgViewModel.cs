/*
 * Scores the Borg mode, where all Borg players share one health pool whose starting value is the
 * per-player Borg health times the team size. Hits and revives on the Borg team set the pool to
 * the lowest health among players not killed by the server and copy it back onto each of them;
 * heals add a fixed amount while the pool is below its start. When the pool reaches zero the game
 * completes, first asking the match page for a kill with the last shot if no Borg has been killed,
 * then force-killing dead Borgs never counted as killed. Borgs win while the pool is above zero,
 * otherwise the Player team wins.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalroDor.Desktop.ViewModels.MatchEvents;
using TalroDor.Desktop.ViewModels.Shows;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Data.Enum;
using TalroDor.Mobile.Common.Extensions;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchScoreBorgViewModel : MatchScoreViewModel
    {
        /// <summary>
        /// Floor for the shared pool, so a negative device health is reported as zero.
        /// </summary>
        private const short MinHealth = 0;
        private readonly MatchStandardPageViewModel _matchPageViewModel;
        private readonly MatchTeamViewModel _borgMatchTeamViewModel;
        /// <summary>
        /// Resolved from the container when the object is built; calls use the null-conditional
        /// operator, so a missing service only skips show notifications.
        /// </summary>
        private readonly IShowEventService _showEventService = Container.GetObject<IShowEventService>();

        public MatchScoreBorgViewModel(MatchStandardPageViewModel matchPageViewModel) : base(matchPageViewModel.GameModeType, matchPageViewModel.MatchType, matchPageViewModel.LeftSideTeamGroup, matchPageViewModel.RightSideTeamGroup)
        {
            _matchPageViewModel = matchPageViewModel;

            _borgMatchTeamViewModel = GetMatchTeamViewModelByRoleType(RoleType.Borg);

            // Listening on the team rather than each device means the aggregated hit, revive and
            // heal counters drive the pool.
            _borgMatchTeamViewModel.PropertyChanged += BorgTeamOnPropertyChanged;

            // e.g. four Borg players with a per-player health of 100 give a starting pool of 400.
            BorgStartingHealth = Common.Helpers.DamageUtility.BorgHealthPerPlayer * _borgMatchTeamViewModel.Count;

            Borgs = new ScoreIntViewModel(_borgMatchTeamViewModel, BorgStartingHealth);
        }

        public string ProgressBarDisplay => DynamicResourceManager.GetString("Borgs");

        public ScoreIntViewModel Borgs
        {
            get => GetValue(() => Borgs);
            set => SetValue(() => Borgs, value);
        }

        public int BorgStartingHealth
        {
            get => GetValue(() => BorgStartingHealth);
            set => SetValue(() => BorgStartingHealth, value);
        }

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // The Player team is looked up only when the pool is empty.
            return Borgs.Score > 0 ? new[] {_borgMatchTeamViewModel} : new[] {GetMatchTeamViewModelByRoleType(RoleType.Player)};
        }

        public override bool IsGameComplete()
        {
            // A positive pool leaves the match running with no side effects; the kill steps below
            // run only once the pool is empty.
            if (Borgs.Score > 0)
            {
                return false;
            }

            ExecuteKilledIfNoKilledBorg();
            ForceKillDeadNotKilledBorg();

            return true;
        }

        private void ExecuteKilledIfNoKilledBorg()
        {
            if (!HaveAnyKilledPlayers())
            {
                _matchPageViewModel.ExecuteKilledWithLastShot();
            }
        }

        private void ForceKillDeadNotKilledBorg()
        {
            // Every Borg that is dead yet has a TimesKilled of zero gets a forced-kill event, so
            // no dead Borg finishes the match without a recorded kill.
            _borgMatchTeamViewModel.TeamHostDevices
                .Where(x => x.IsDead && x.TimesKilled == 0)
                .ForEach(ExecuteForceKilled);
        }

        private void ExecuteForceKilled(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            _matchPageViewModel.ExecuteMatchEvent(new MatchEventForcedKilled(_matchPageViewModel, matchHostDeviceViewModel), true);
        }

        private void BorgTeamOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var matchTeamViewModelPropertyChanged = new MatchTeamViewModelPropertyChanged(e.PropertyName);

            if (matchTeamViewModelPropertyChanged.IsHit || matchTeamViewModelPropertyChanged.IsRevived)
            {
                // The show service and score details are notified only when the pool actually
                // changes, but the pool and player healths are rewritten either way.
                if (Borgs.Score != GetLowestPlayerHealth())
                {
                    _showEventService?.OnBorgHealthRemaining(GetLowestPlayerHealth(), BorgStartingHealth);
                    UpdateScoreDetails();
                }

                Borgs.Score = GetLowestPlayerHealth();

                // Copying the pool onto every living player keeps their healths equal, so the next
                // hit makes that player the minimum, e.g. 400, 400, 400 hit to 380 gives a pool of
                // 380 copied to all three.
                GetAlivePlayers().ForEach(x => x.CurrentHealth = (short)Borgs.Score);
            }
            else if (matchTeamViewModelPropertyChanged.IsHealed && Borgs.IsScoreLessThanStartingScore())
            {
                // Healing is a little screwy because we just increment the score by a certain amount.
                // We then update each borg player in the model with the new score. Easier than doing it per player.
                Borgs.Score += Common.Helpers.DamageUtility.ForceHealAmount;

                GetAlivePlayers().ForEach(x => x.CurrentHealth = (short)Borgs.Score);

                _showEventService?.OnBorgHealthRemaining(Borgs.Score, BorgStartingHealth);

                UpdateScoreDetails();
                
            }
        }

        public override void Reset()
        {
            base.Reset();
            Borgs.Reset();
        }

        private bool HaveAnyKilledPlayers()
        {
            var result = _borgMatchTeamViewModel.TeamHostDevices.Any(x => x.TimesKilled > 0);

            return result;
        }

        public short GetLowestPlayerHealth()
        {
            // The fold starts at short.MaxValue, so with no living players the result stays
            // short.MaxValue; otherwise it is the smallest CurrentHealth, e.g. 380, 400, 400 gives
            // 380.
            short lowestPlayerHealth = GetAlivePlayers()
                .Aggregate(short.MaxValue, GetLeastHealthValue);

            // Clamps to MinHealth, e.g. a lowest health of -15 becomes 0.
            var result = Math.Max(MinHealth, lowestPlayerHealth);

            return result;
        }

        public IEnumerable<MatchHostDeviceViewModel> GetAlivePlayers()
        {
            // Alive here means only not killed by the server; IsDead is not checked.
            var result = _borgMatchTeamViewModel.TeamHostDevices.Where(x => !x.IsServerKill);
            return result;
        }

        private static short GetLeastHealthValue(short current, MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            var result = Math.Min(current, matchHostDeviceViewModel.CurrentHealth);
            return result;
        }

        public override MatchScoreDetails MatchScoreDetails()
        {
            return new MatchScoreDetails
            {
                GameMode = GameMode,
                BorgPlayer = new MatchPlayerDisplay
                {
                    CurrentHealth = (short)GetLowestPlayerHealth(),
                    MaxHealth = BorgStartingHealth,
                    Name = ProgressBarDisplay,
                    TeamColor = _borgMatchTeamViewModel.TeamColor.ToPhoneTeamColor()
                }
            };
        }
        
        /// <summary>
        /// Maps a changed property name onto the three team counters the Borg pool reacts to; any
        /// other name leaves all three flags false and the handler does nothing.
        /// </summary>
        private class MatchTeamViewModelPropertyChanged
        {
            public MatchTeamViewModelPropertyChanged(string propertyName)
            {
                IsHealed = propertyName == GetPropertyName<MatchTeamViewModel>(x => x.TeamTimesHealed);
                IsHit = propertyName == GetPropertyName<MatchTeamViewModel>(x => x.TeamTimesHit);
                IsRevived = propertyName == GetPropertyName<MatchTeamViewModel>(x => x.TeamTimesRevived);
            }

            public bool IsHealed { get; private set; }
            public bool IsHit { get; private set; }
            public bool IsRevived { get; private set; }
        }
    }
}
