/*
 * Scores the BlackHawkDown mode, where the Rangers team is found by the BlackHawkDownRanger role
 * and watched for permanent deaths. Each such death re-raises the remaining count and pushes fresh
 * score details, which report living rangers against the team size. Rangers win while any ranger
 * is alive, every other team wins otherwise, and the game ends once every device with no respawns
 * is dead.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Data.Enum;
using TalroDor.Mobile.Common.Extensions;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchScoreBlackHawkDownViewModel : MatchScoreViewModel
    {
        public MatchScoreBlackHawkDownViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup)
            : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
        {
            Rangers = GetMatchTeamViewModelByRoleType(RoleType.BlackHawkDownRanger);

            // Subscribing each ranger device lets a permanent death refresh both the count and the
            // score details.
            foreach (var device in Rangers.TeamHostDevices)
            {
                device.PropertyChanged += DeviceOnPropertyChanged;
            }
        }

        public MatchTeamViewModel Rangers
        {
            get => GetValue(() => Rangers);
            set => SetValue(() => Rangers, value);
        }

        /// <summary>
        /// The number of BlackHawkDown "Rangers"(Attackers) remaining in the game
        /// </summary>
        public int RangersRemaining => Rangers.TeamHostDevices.Count(x => !x.IsPermanantlyDead);

        private void DeviceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            const string isPermanentlyDeadPropertyName = nameof(MatchHostDeviceViewModel.IsPermanantlyDead);

            if (e.PropertyName == isPermanentlyDeadPropertyName)
            {
                OnPropertyChanged(() => RangersRemaining);

                // Score details are pushed only on permanent deaths, not on ordinary hits.
                UpdateScoreDetails();
            }
        }

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // Unlike the constructor's role lookup, this takes the first team whose devices are
            // all rangers and judges survival by IsDead.
            var survivalTeam = Teams.First(t => t.TeamHostDevices.All(h => h.RoleType == RoleType.BlackHawkDownRanger));
            var survivalTeamWins = survivalTeam.TeamHostDevices.Any(x => !x.IsDead);

            foreach (var team in Teams)
            {
                var isRangers = survivalTeam == team;

                if ((isRangers && survivalTeamWins) || (!isRangers && !survivalTeamWins))
                {
                    yield return team;
                }
            }
        }

        public override bool IsGameComplete()
        {
            // Only devices with MaxRespawns of zero are checked, so devices that can still respawn
            // never hold the game open.
            return TeamHostDevices.Where(h => h.MaxRespawns == 0).All(h => h.IsDead);
        }

        public override MatchScoreDetails MatchScoreDetails()
        {
            var rangers = Teams.First(t => t.TeamHostDevices.All(h => h.RoleType == RoleType.BlackHawkDownRanger));

            // Progress counts living rangers against the whole team, e.g. 3 of 5 alive gives
            // CurrentValue 3 and MaximumValue 5.
            var result = new MatchScoreDetails
            {
                BlackHawkDownProgress = new MatchProgress
                {
                    CurrentValue = rangers.TeamHostDevices.Count(x => !x.IsDead),
                    MaximumValue = rangers.TeamHostDevices.Count(),
                    TeamColor = rangers.TeamColor.ToPhoneTeamColor()
                },
            };

            return result;
        }
    }
}
