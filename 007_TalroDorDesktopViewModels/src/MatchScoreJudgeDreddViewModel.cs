/*
 * Scores the Judge Dredd mode by keeping one score per team on each side, which follows how many
 * of that team's host devices are not permanently dead. The constructor picks the judges out of
 * the hidden team group, builds the left and right score lists, and subscribes to every team host
 * device. The handler recounts a team's score when one of its devices dies for good, and it pushes
 * new score details when heal, hit or revive counts change. A team stays in contention while it
 * holds no Judge Dredd role and has at least one device that is not permanently dead.
 */
using TalroDor.Data;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Interactivity;
using TalroDor.Common;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Extensions;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Client;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.ViewModels;
using TalroDor.Desktop.ViewModels.Shows;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchScoreJudgeDreddViewModel : MatchScoreViewModel
    {
        #region Construction

        public MatchScoreJudgeDreddViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup,
            MatchTeamGroupViewModel rightSideTeamGroup, MatchTeamGroupViewModel hiddenTeamGroup)
            : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
        {
            // Judges come only from the hidden group, which this constructor does not pass to the
            // base class, so they are kept apart from the left and right teams.
            JudgeDredds = new ObservableCollection<MatchHostDeviceViewModel>(hiddenTeamGroup.AllHostDevices.Where(x => x.RoleType == RoleType.JudgeDredd));
            // Each team gets one ScoreIntViewModel, built from the team and its host device count.
            LeftScores = new ObservableCollection<ScoreIntViewModel>(LeftSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x, x.TeamHostDevices.Count())));
            RightScores = new ObservableCollection<ScoreIntViewModel>(RightSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x, x.TeamHostDevices.Count())));

            // Every team host device is watched so that death and heal, hit or revive changes
            // reach HostDeviceOnPropertyChanged.
            foreach (var hostDevice in TeamHostDevices)
            {
                hostDevice.PropertyChanged += HostDeviceOnPropertyChanged;
            }
        }

        #endregion

        #region Properties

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
        /// Both lists are read again on each access and the result is not cached; Union drops any
        /// entry equal to one already yielded.
        /// </summary>
        public IEnumerable<ScoreIntViewModel> Scores
        {
            get { return LeftScores.Union(RightScores); }
        }

        public ObservableCollection<MatchHostDeviceViewModel> JudgeDredds
        {
            get { return GetValue(() => JudgeDredds); }
            set { SetValue(() => JudgeDredds, value); }
        }

        #endregion

        #region Methods

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // Winners are the teams with no Judge Dredd role and at least one device not
            // permanently dead; if two teams qualify, both are returned.
            return Teams.Where(x => x.Roles.All(r => r.RoleType != RoleType.JudgeDredd) && x.TeamHostDevices.Any(hd => !hd.IsPermanantlyDead));
        }
        
        public override bool IsGameComplete()
        {
            // Uses the same test as GetMatchWinners and ends the game once fewer than two teams
            // pass it, that is, one surviving team or none.
            return Teams.Count(x => x.Roles.All(r => r.RoleType != RoleType.JudgeDredd) && x.TeamHostDevices.Any(hd => !hd.IsPermanantlyDead)) < 2;
        }

        /// <summary>
        /// Device property names whose changes trigger a push of new score details.
        /// </summary>
        private readonly List<string> _mobileUpdateProperties = new List<string>
        {
            GetPropertyName<MatchHostDeviceViewModel>(c => c.TimesHealed),
            GetPropertyName<MatchHostDeviceViewModel>(c => c.TimesHit),
            GetPropertyName<MatchHostDeviceViewModel>(c => c.TimesRevived)
        };

        private void HostDeviceOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<MatchHostDeviceViewModel>(c => c.IsPermanantlyDead))
            {
                var hostDevice = (MatchHostDeviceViewModel) sender;
                // Only a change to permanently dead is handled, so a device coming back does not
                // cause a recount here.
                if (hostDevice.IsPermanantlyDead)
                {
                    // The score is recounted over the whole team rather than decremented; a team
                    // of three with one device now permanently dead gets a score of 2.
                    Scores.First(x => x.Team == hostDevice.Parent).Score = hostDevice.Parent.TeamHostDevices.Count(x => !x.IsPermanantlyDead);
                }
            }

            if (_mobileUpdateProperties.Contains(e.PropertyName))
            {
                UpdateScoreDetails();
            }
        }

        public override MatchScoreDetails MatchScoreDetails()
        {
            // Only the judges are sent, with health cast to int and the team colour converted for
            // the phone.
            return new MatchScoreDetails
            {
                GameMode = GameMode,
                JudgeDreddPlayers = JudgeDredds.Select(x => new MatchPlayerDisplay
                {
                    Name = x.PlayerName,
                    CurrentHealth = (int)x.CurrentHealth,
                    MaxHealth = (int)x.RespawnHealth,
                    TeamColor = x.GetTeamColor().ToPhoneTeamColor()
                }).ToList()
            };
        }

        public override void Reset()
        {
            // Base state is reset first, then every score in both lists.
            base.Reset();
            foreach (var score in Scores)
            {
                score.Reset();
            }
        }

        #endregion
    }
}
