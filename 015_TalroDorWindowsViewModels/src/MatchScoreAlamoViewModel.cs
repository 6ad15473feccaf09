/*
 * Scores the Alamo mode: the team holding any Texan-role device becomes Texans, and the match ends
 * once every Texan among the team host devices is dead. Only devices on that team at construction
 * are subscribed, and their IsPermanantlyDead changes raise a change notice for TexansRemaining.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels
{
    public class MatchScoreAlamoViewModel : MatchScoreViewModel
    {
        public MatchScoreAlamoViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup)
            : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
        {
            // First throws InvalidOperationException when no team holds a Texan.
            Texans = Teams.First(x => x.MatchHostDevices.Any(hd => hd.RoleType == RoleType.Texan));

            foreach (var device in Texans.MatchHostDevices)
            {
                device.PropertyChanged += DeviceOnPropertyChanged;
            }
        }

        public MatchTeamViewModel Texans
        {
            get { return GetValue<MatchScoreAlamoViewModel, MatchTeamViewModel>(c => c.Texans); }
            set { SetValue<MatchScoreAlamoViewModel, MatchTeamViewModel>(c => c.Texans, value); }
        }

        public int TexansRemaining
        {
            // Counts only Texan-role members not permanently dead, so non-Texan devices on the
            // same team never count.
            get { return Texans.MatchHostDevices.Count(x => !x.IsPermanantlyDead && x.RoleType == RoleType.Texan); }
        }

        private void DeviceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(c => c.IsPermanantlyDead))
            {
                OnPropertyChanged<MatchScoreAlamoViewModel, int>(c => c.TexansRemaining);
            }
        }

        /// <summary>
        /// The Texans win while any of them is alive; else every other team wins.
        /// </summary>
        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            var texansWin = Texans.MatchHostDevices.Any(x => x.RoleType == RoleType.Texan && !x.IsDead);
            // Keeps a team when its being Texans matches texansWin: with one Texan alive only
            // Texans is returned, otherwise all other teams are.
            return Teams.Where(x => (x == Texans) == texansWin).ToList();
        }

        public override bool IsGameComplete()
        {
            // With no Texan devices, All returns true, so the game reads as complete.
            return TeamHostDevices.Where(x => x.RoleType == RoleType.Texan).All(h => h.IsDead);
        }
    }
}
