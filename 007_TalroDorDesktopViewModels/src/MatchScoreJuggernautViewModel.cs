/*
 * Scores the Juggernaut mode, where the match turns on whether the juggernaut players survive. The
 * constructor collects every host device with the Juggernaut role and watches the first team that
 * holds that role. It pushes new score details when that team's heal, hit or revive totals change.
 * Starting the match raises a show event for each juggernaut, and the game ends once all
 * juggernauts are permanently dead.
 */
using TalroDor.Data;
using System;
using System.CodeDom;
using System.Collections.Generic;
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
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchScoreJuggernautViewModel : MatchScoreViewModel
    {
        private readonly MatchTeamViewModel _juggernautTeam;
        /// <summary>
        /// Resolved from the container when the object is built; StartMatch uses a null-conditional
        /// call, so no show event is raised when this is null.
        /// </summary>
        private readonly IShowEventService _showEventService = Container.GetObject<IShowEventService>();
        #region Construction

        public MatchScoreJuggernautViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup)
            : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
        {
            Juggernauts = TeamHostDevices.Where(x => x.RoleType == RoleType.Juggernaut).ToList();
            // Only the first team with a Juggernaut role is watched, so juggernauts on any other
            // team do not trigger detail updates.
            _juggernautTeam = Teams.FirstOrDefault(x => x.Roles.Any(y => y.RoleType == RoleType.Juggernaut));
            _juggernautTeam.PropertyChanged += JuggernautTeamOnPropertyChanged;
        }

        #endregion

        #region Properties

        public IList<MatchHostDeviceViewModel> Juggernauts
        {
            get { return GetValue(() => Juggernauts); }
            set { SetValue(() => Juggernauts, value); }
        }

        #endregion

        #region Methods

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // While any juggernaut is not permanently dead, the team of the first juggernaut is
            // the sole winner. Once all are down, every other team wins; with three teams, that is
            // the two teams without the juggernaut.
            return Juggernauts.All(x => x.IsPermanantlyDead) ? Teams.Where(x => x != Juggernauts.First().Parent) : new[] {Juggernauts.First().Parent};
        }
        
        public override bool IsGameComplete()
        {
            return Juggernauts.All(x => x.IsPermanantlyDead);
        }

        public override void StartMatch()
        {
            // The base start runs before the activation events are raised.
            base.StartMatch();
            Juggernauts.ForEach(x =>
            {
                _showEventService?.OnJuggernautActivated(x);
            });
        }

        /// <summary>
        /// Team total property names, unlike the per-device names used for Judge Dredd; a change to
        /// any of them pushes new score details.
        /// </summary>
        private readonly List<string> _mobileUpdateProperties = new List<string>
        {
            GetPropertyName<MatchTeamViewModel>(x => x.TeamTimesHealed),
            GetPropertyName<MatchTeamViewModel>(x => x.TeamTimesHit),
            GetPropertyName<MatchTeamViewModel>(x => x.TeamTimesRevived)
        };

        private void JuggernautTeamOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_mobileUpdateProperties.Contains(e.PropertyName))
            {
                UpdateScoreDetails();
            }
        }

        public override MatchScoreDetails MatchScoreDetails()
        {
            // Only the juggernauts are listed in the details, with health cast to int and the team
            // colour converted for the phone.
            return new MatchScoreDetails
            {
                GameMode = GameMode,
                JuggernautPlayers = Juggernauts.Select(x => new MatchPlayerDisplay
                {
                    Name = x.PlayerName,
                    CurrentHealth = (int)x.CurrentHealth,
                    MaxHealth = (int)x.RespawnHealth,
                    TeamColor = x.GetTeamColor().ToPhoneTeamColor()
                }).ToList()
            };
        }

        #endregion
    }
}
