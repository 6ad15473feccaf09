/*
 * Keeps an integer score per team for the HellsBells mode, where ProcessHit and RemoveHit move the
 * matching team's score up or down. Winners and side totals are read from the left and right score
 * lists, and the constructor picks the mode image from the match type.
 */
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Extensions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels
{
	public class MatchScoreHellsBellsViewModel : MatchScoreViewModel
	{
		public MatchScoreHellsBellsViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup) : base(gameMode, matchType, leftSideTeamGroup, rightSideTeamGroup)
		{
			LeftScores = new ObservableCollection<ScoreIntViewModel>(LeftSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x)));
			RightScores = new ObservableCollection<ScoreIntViewModel>(RightSideTeamGroup.Teams.Select(x => new ScoreIntViewModel(x)));

			// Both comparisons test the same value, so only DraveZo selects the school-bell
			// image.
			GameModeImageSource = matchType == MatchType.DraveZo || matchType == MatchType.DraveZo
				? "/TalroDor;component/Resources/Images/Missions/SchoolBellDraveZo.png"
				: "/TalroDor;component/Resources/Images/Missions/HellsBells.png";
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
		/// <summary>
		/// Built anew on each access from both lists, so it reflects later replacement of either
		/// collection.
		/// </summary>
		public IEnumerable<ScoreIntViewModel> Scores { get { return LeftScores.Union(RightScores); } }

		public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
		{
			// Teams sharing the highest score are all returned as winners.
			var maxScore = Scores.Max(x => x.Score);
			return Scores.Where(x => x.Score == maxScore).Select(x => x.Team);
		}

		public void ProcessHit(MatchTeamViewModel team)
		{
			// A team with no score entry is ignored, so its hit is dropped without error.
			var score = Scores.FirstOrDefault(x => x.Team == team);
			score?.IncrementScore();
		}
		public void RemoveHit(MatchTeamViewModel team)
		{
			var score = Scores.FirstOrDefault(x => x.Team == team);
			score?.DecrementScore();
		}

		public override void Reset()
		{
			// Base state is reset first, then every team score in both lists.
			base.Reset();

			foreach (var score in this.Scores)
			{
				score.Reset();
			}
		}
		public override MatchTeamScores MatchTeamScores()
		{
			// Each side's total sums its teams, e.g. left scores of 3 and 4 give a LeftScore of 7.
			return new MatchTeamScores
			{
				LeftScore = LeftScores.Sum(x => x.Score),
				RightScore = RightScores.Sum(x => x.Score)
			};
		}
	}
}
