/*
 * Scores a kills match. When winning by kills is on, the teams with the highest team kill count
 * win; otherwise no team is named winner.
 */
using TalroDor.Data;
using System.CodeDom;
using System.Collections.Generic;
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
    public class MatchScoreKillsViewModel : MatchScoreViewModel
    {
        #region Construction

        public MatchScoreKillsViewModel(GameModeType gameMode, MatchType matchType,
            MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup, bool winByKills)
            : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
        {
            WinByKills = winByKills;
        }

        #endregion

        #region Properties

        public bool WinByKills
        {
            get { return GetValue(() => WinByKills); }
            set { SetValue(() => WinByKills, value); }
        }

        #endregion

        #region Methods

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // With win-by-kills off, the result is an empty list, so no team is a winner.
            if (!WinByKills)
                return new List<MatchTeamViewModel>();

            // Every team tied at the top wins; team kills of 5, 7 and 7 give a maximum of 7 and
            // two winners.
            var maxKills = Teams.Max(x => x.TeamKills);

            return Teams.Where(x => x.TeamKills == maxKills);
        }

        #endregion
    }
}
