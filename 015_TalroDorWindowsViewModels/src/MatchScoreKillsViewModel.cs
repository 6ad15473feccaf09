/*
 * Scores a match that never reports completion by itself; winners are the teams with the most
 * kills, or none when winning by kills is off.
 */
namespace TalroDor.Windows.ViewModels
{
	using System.Collections.Generic;
	using System.Linq;

    using PelbeNo.Common.Enums;

	public class MatchScoreKillsViewModel : MatchScoreViewModel
	{
		public MatchScoreKillsViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup, bool winByKills)
			: base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
		{
			WinByKills = winByKills;
		}

		public bool WinByKills
		{
			get { return GetValue(() => WinByKills); }
			set { SetValue(() => WinByKills, value); }
		}

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			if (WinByKills == false)
			{
                return new List<MatchTeamViewModel>();
			}
			
			// Max throws if there are no teams. Ties all win: with kills 5, 5 and 3, both teams
			// with 5 are returned.
			var maxKills = Teams.Max(x => x.TeamKills);

			return Teams.Where(x => x.TeamKills == maxKills);
		}

		public override bool IsGameComplete()
		{
			// Always false, so ending the match rests on something outside this class.
			return false;
		}
	}
}
