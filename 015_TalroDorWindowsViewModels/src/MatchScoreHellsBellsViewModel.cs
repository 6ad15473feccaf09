/*
 * Keeps one integer score per team on both sides. ProcessHit and RemoveHit move the named team's
 * score up or down by one call each. The winners are every team tied on the highest score, and
 * IsGameComplete never ends the match from the scores.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
	public class MatchScoreHellsBellsViewModel : MatchScoreViewModel
	{
		public MatchScoreHellsBellsViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup) : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
		{
			LeftScores = new ObservableCollection<ScoreIntViewModel>(LeftSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x)));
			RightScores = new ObservableCollection<ScoreIntViewModel>(RightSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x)));
			// Only the RoleModelSelect and Animals match types get the first image; every other
			// type gets the second.
			GameModeImageSource = matchType == MatchType.RoleModelSelect || matchType == MatchType.Animals ? "/TalroDor;component/Resources/Images/Missions/HellsBells.png" : "/TalroDor;component/Resources/Images/Missions/SchoolBellDraveZo.png";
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
		public string GameModeImageSource
		{
			get { return GetValue(c => c.GameModeImageSource); }
			set { SetValue(c => c.GameModeImageSource, value); }
		}
		public IEnumerable<ScoreIntViewModel> Scores
		{
			// Left scores come first in the result, so the FirstOrDefault lookups below prefer the
			// left side if a team appears on both.
			get { return LeftScores.Union(RightScores); }
		}

		public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			// With scores 3, 7, 7 the maximum is 7 and both teams on 7 are returned.
			var maxScore = Scores.Max(x => x.Score);
			return Scores.Where(x => x.Score == maxScore).Select(x => x.Team);
		}
		public override bool IsGameComplete()
		{
			return false;
		}
		public void ProcessHit(MatchTeamViewModel team)
		{
			// A team with no score here is ignored rather than raising an error.
			var score = Scores.FirstOrDefault(x => x.Team == team);
			if (score != null)
				score.IncrementScore();
		}
		public void RemoveHit(MatchTeamViewModel team)
		{
			var score = Scores.FirstOrDefault(x => x.Team == team);
			if (score != null)
				score.DecrementScore();
		}

		public override void Reset()
		{
			base.Reset();
			foreach (var score in Scores)
				score.Reset();
		}
	}
}
