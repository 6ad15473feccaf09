/*
 * Scores a last-team-standing match, where a team's score is the number of its devices that are
 * not permanently dead. The constructor gives each team on each side a ScoreIntViewModel seeded
 * with its device count. It then subscribes to every device and team, so a device turning
 * permanently dead recomputes its team's score and a change in a team's kill tally pushes fresh
 * score details. Winners depend on the game mode, and the match completes once fewer than two
 * teams have a surviving device.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TalroDor.Data;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Extensions;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchScoreLastTeamStandingViewModel : MatchScoreViewModel
    {
        public MatchScoreLastTeamStandingViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup,
            MatchTeamGroupViewModel rightSideTeamGroup)
            : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
        {
            // Seeding with the device count means a team of 4 starts at 4. The score is only
            // recomputed when one of its devices becomes permanently dead.
            LeftScores =
                new ObservableCollection<ScoreIntViewModel>(
                    LeftSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x, x.TeamHostDevices.Count())));
            RightScores =
                new ObservableCollection<ScoreIntViewModel>(
                    RightSideTeamGroup.Teams.Select(
                        x => new ScoreIntViewModel(x, x.TeamHostDevices.Count())));

            // Only RoundElim lets the operator pick the winner by hand.
            AllowManualWinSelection = GameMode == GameModeType.RoundElim;

            foreach (var matchHostDevice in this.TeamHostDevices)
            {
                matchHostDevice.PropertyChanged += HostDeviceOnPropertyChanged;
            }

            foreach (var matchTeam in this.Teams)
            {
                matchTeam.PropertyChanged += TeamOnPropertyChanged;
            }
        }

        public ObservableCollection<ScoreIntViewModel> LeftScores
        {
            get { return GetValue(() => LeftScores); }
            set { SetValue(() => LeftScores, value); }
        }

        public ObservableCollection<ScoreIntViewModel> RightScores
        {
            get { return GetValue(() => RightScores); }
            set { SetValue(() => RightScores, value); }
        }

        /// <summary>
        /// Union merges both sides into one distinct sequence, used to find a team's score and to
        /// reset them all.
        /// </summary>
        public IEnumerable<ScoreIntViewModel> Scores => LeftScores.Union(RightScores);

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            switch (GameMode)
            {
                case GameModeType.Zombies:
                    // Every team that still has a device not permanently dead wins, so this can
                    // return several teams or none.
                    return Teams.Where(x => x.TeamHostDevices.Any(hd => !hd.IsPermanantlyDead)).ToList();
                case GameModeType.ThugRun:
                    // First throws if no team holds a Thugs-role device. The thug team wins while
                    // any member survives; otherwise every other team wins.
                    var thugTeam = Teams.First(x => x.TeamHostDevices.Any(hd => hd.RoleType == RoleType.Thugs));
                    return thugTeam.TeamHostDevices.Any(x => !x.IsPermanantlyDead)
                        ? new[] { thugTeam }
                        : Teams.Where(x => x != thugTeam);

                case GameModeType.HvZ:
                    // Same rule as ThugRun, with the team holding a Humans-role device.
                    var humanTeam = Teams.First(x => x.TeamHostDevices.Any(y => y.RoleType == RoleType.Humans));
                    return humanTeam.TeamHostDevices.Any(x => !x.IsPermanantlyDead)
                        ? new[] { humanTeam }
                        : Teams.Where(x => x != humanTeam);

                default:
                    // This uses IsDead rather than IsPermanantlyDead, so only devices currently
                    // alive count.
                    var winners =
                        Teams.Where(x => x.TeamHostDevices.Any(hd => !hd.IsDead))
                            .ToList();
                    // A single surviving team wins. Two or more survivors, or none, give an empty
                    // list, meaning no winner yet.
                    return winners.Count == 1 ? winners : new List<MatchTeamViewModel>();
            }
        }

        public override bool IsGameComplete()
        {
            // With three teams of which two still have survivors, the count is 2 and the game goes
            // on. At one or zero the game is complete.
            return Teams.Count(x => x.TeamHostDevices.Any(hd => !hd.IsPermanantlyDead)) < 2;
        }

        private void HostDeviceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to IsPermanantlyDead matters, and only when it becomes true, so a
            // device leaving that state does not raise the score again.
            if (e.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(c => c.IsPermanantlyDead))
            {
                var hostDevice = (MatchHostDeviceViewModel)sender;
                if (hostDevice.IsPermanantlyDead)
                {
                    // For a team of 4 with one device permanently dead, the score becomes 3. First
                    // throws if the device's parent team has no score entry.
                    Scores.First(x => x.Team == hostDevice.Parent).Score = hostDevice.Parent.TeamHostDevices.Count(x => !x.IsPermanantlyDead);
                }
            }
        }

        private void TeamOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<MatchTeamViewModel>(c => c.TeamTimesKilled))
            {
                UpdateScoreDetails();
            }
        }

        public override void Reset()
        {
            // The base state is reset first, then every per-team score.
            base.Reset();

            foreach (var score in Scores)
            {
                score.Reset();
            }
        }

        public override MatchTeamScores MatchTeamScores()
        {
            // Side totals are counted live from every team in the group, not read from the
            // ScoreIntViewModel values.
            return new MatchTeamScores
            {
                LeftScore = LeftSideTeamGroup.Teams.SelectMany(x => x.TeamHostDevices).Count(x => !x.IsPermanantlyDead),
                RightScore = RightSideTeamGroup.Teams.SelectMany(x => x.TeamHostDevices).Count(x => !x.IsPermanantlyDead)
            };
        }

        public override MatchScoreDetails MatchScoreDetails()
        {
            var leftTeam = LeftSideTeamGroup.Teams.FirstOrDefault();
            var rightTeam = RightSideTeamGroup.Teams.FirstOrDefault();

            // Only the first team on each side is reported, and no details are produced when
            // either side has no team.
            if (leftTeam == null || rightTeam == null) return null;

            // Each device that is not permanently dead adds its remaining respawns plus its
            // current life. For example, MaxRespawns 3 with TimesKilled 1 gives 3. The maximum is
            // MaxRespawns + 1 per device, so two devices with 3 respawns give 8.
            var matchScore = new MatchScoreDetails
            {
                GameMode = GameMode,
                TicketsLeftTeamProgress = new MatchProgress
                {
                    IsLeftTeam = true,
                    TeamColor = leftTeam?.TeamColor.ToPhoneTeamColor(),
                    CurrentValue = leftTeam?.TeamHostDevices.Sum(x => x.IsPermanantlyDead ? 0 : ((x.MaxRespawns - x.TimesKilled) + 1)) ?? 1,
                    MaximumValue = leftTeam?.TeamHostDevices.Sum(x => x.MaxRespawns + 1) ?? 1
                },
                TicketsRightTeamProgress = new MatchProgress
                {
                    TeamColor = rightTeam?.TeamColor.ToPhoneTeamColor(),
                    CurrentValue = rightTeam?.TeamHostDevices.Sum(x => x.IsPermanantlyDead ? 0 : ((x.MaxRespawns - x.TimesKilled) + 1)) ?? 1,
                    MaximumValue = rightTeam?.TeamHostDevices.Sum(x => x.MaxRespawns + 1) ?? 1
                },
            };

            return matchScore;
        }
    }
}
