/*
 * Scores the BigBoss mode around the team found by the Boss1 role. BossesRemaining counts that
 * team's living devices and drives both completion and the winner choice: the boss team wins while
 * any boss lives, and every other team wins once none do.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchScoreBigBossViewModel : MatchScoreViewModel
    {
        public MatchScoreBigBossViewModel(MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup) : base(GameModeType.BigBoss, matchType, leftSideTeamGroup, rightSideTeamGroup)
        {
            BigBossTeam = GetMatchTeamViewModelByRoleType(RoleType.Boss1);

            // Each boss device is subscribed so that becoming permanently dead re-raises
            // BossesRemaining, although the count itself reads IsDead.
            BigBossTeam.TeamHostDevices.ForEach(x => x.PropertyChanged += OnBossTeamPropertyChanged);
        }

        /// <summary>
        /// The number of BigBosses Remaining
        /// </summary>
        public int BossesRemaining
        {
            get
            {
                var result = BigBossTeam.TeamHostDevices.Count(x => !x.IsDead);
                return result;
            }
        }

        public MatchTeamViewModel BigBossTeam
        {
            get => GetValue(() => BigBossTeam);
            set => SetValue(() => BigBossTeam, value);
        }

        private void OnBossTeamPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            const string isPermanentlyDeadPropertyName = nameof(MatchHostDeviceViewModel.IsPermanantlyDead);

            if (propertyChangedEventArgs.PropertyName == isPermanentlyDeadPropertyName)
            {
                OnPropertyChanged(() => BossesRemaining);
            }
        }

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            MatchTeamViewModel[] bigBossTeams = { BigBossTeam };

            if (BossesRemaining > 0)
            {
                return bigBossTeams;
            }
            
            // With no bosses alive, all teams except the boss team win; Except is evaluated lazily
            // when the result is enumerated.
            var result = Teams.Except(bigBossTeams);
            return result;
        }

        public override bool IsGameComplete()
        {
            var result = BossesRemaining < 1;

            return result;
        }
    }
}
