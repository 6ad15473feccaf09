/*
 * Scores the Alamo mode: the team holding AlamoWorker devices is tracked as the Texans, and
 * permanent deaths among its devices drive a live remaining count. Winners depend on whether any
 * worker on the team holding the AlamoLeader is still alive, and the game ends once every worker
 * in the match is dead.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchScoreAlamoViewModel : MatchScoreViewModel
    {
        public MatchScoreAlamoViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup) 
            : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
        {
            // Texans is the first team with any AlamoWorker, and First throws if there is none;
            // subscribing to each of its devices keeps TexansRemaining refreshed in bindings.
            Texans = Teams.First(x => x.TeamHostDevices.Any(hd => hd.RoleType == RoleType.AlamoWorker)); 
            foreach (var device in Texans.TeamHostDevices)
            {
                device.PropertyChanged += DeviceOnPropertyChanged;
            }
        }

        public MatchTeamViewModel Texans
        {
            get => GetValue(() => Texans);
            set => SetValue(() => Texans, value);
        }

        /// <summary>
        /// The number of Alamo "Texans" remaining in the game
        /// </summary>
        public int TexansRemaining => Texans.TeamHostDevices.Count(x => !x.IsPermanantlyDead && x.RoleType == RoleType.AlamoWorker);

        private void DeviceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            const string isPermanentlyDeadPropertyName = nameof(MatchHostDeviceViewModel.IsPermanantlyDead);

            // Only a change in permanent death can alter the remaining count, so every other
            // device property change is ignored.
            if (e.PropertyName == isPermanentlyDeadPropertyName)
            {
                OnPropertyChanged(() => TexansRemaining);
            }
        }

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // If any worker on the leader's team is alive that team alone wins; otherwise every
            // other team wins. This test uses IsDead, while TexansRemaining uses
            // IsPermanantlyDead.
            var survivalTeam = Teams.First(t => t.TeamHostDevices.Any(h => h.RoleType == RoleType.AlamoLeader));
            var survivalTeamWins = survivalTeam.TeamHostDevices
                .Where(x => x.RoleType == RoleType.AlamoWorker).Any(x => !x.IsDead);

            foreach (var team in Teams)
            {
                var isTexans = survivalTeam == team; 

                if ((isTexans && survivalTeamWins) || (!isTexans && !survivalTeamWins))
                {
                    yield return team;
                }
            }
        }

        public override bool IsGameComplete()
        {
            return TeamHostDevices.Where(x => x.RoleType == RoleType.AlamoWorker).All(h => h.IsDead);
        }
    }
}
