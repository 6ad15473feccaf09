using System.Net.NetworkInformation;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
	/// <summary>
	/// Scoreboard with whole-number points that can count up or down, but never below MinimumScore.
	/// </summary>
	public class ScoreIntViewModel : BaseViewModel<ScoreIntViewModel>
	{
		public ScoreIntViewModel(MatchTeamViewModel team, int startingScore, int minimumScore)
		{
			// StartingScore is stored first so that Reset and IsScoreLessThanStartingScore use the
			// same start value.
			StartingScore = startingScore;
			Team = team;
			// The starting score is not checked against MinimumScore, so a board can begin below
			// the minimum.
			Score = startingScore;
			MinimumScore = minimumScore;
		}

		public ScoreIntViewModel(MatchTeamViewModel team, int startingScore) : this(team, startingScore, 0)
		{
		}

		public ScoreIntViewModel(MatchTeamViewModel team) : this(team, 0, 0)
		{
		}

		/// <summary>
		///     Gets or sets the Team associated to the scoreboard
		/// </summary>
		public MatchTeamViewModel Team
		{
			get { return GetValue(c => c.Team); }
			set { SetValue(c => c.Team, value); }
		}

		/// <summary>
		///     Gets or sets the Score associated to the scoreboard
		/// </summary>
		public int Score
		{
			get { return GetValue(c => c.Score); }
			set { SetValue(c => c.Score, value); }
		}

		/// <summary>
		///     Gets or sets the lowest score the scoreboard can reach
		/// </summary>
		public int MinimumScore
		{
			get { return GetValue(c => c.MinimumScore); }
			set { SetValue(c => c.MinimumScore, value); }
		}

		/// <summary>
		///     Gets or sets the score the scoreboard starts and resets to
		/// </summary>
		public int StartingScore
		{
			get { return GetValue(c => c.StartingScore); }
			set { SetValue(c => c.StartingScore, value); }
		}

		/// <summary>
		///     Adds to the score
		/// </summary>
		public void IncrementScore()
		{
			Score = Score + 1;
		}

		/// <summary>
		///     Subtracts to the score
		/// </summary>
		public bool DecrementScore()
		{
			// Returns false and leaves the score as it is once it has reached the minimum, so the
			// caller can tell that nothing was taken off.
			if (Score <= MinimumScore) return false;

			Score = Score - 1;
			return true;
		}

		/// <summary>
		///     Resets the View model back to the default values preparing it to be used again.
		/// </summary>
		public void Reset()
		{
			// Only the score is reset; MinimumScore and StartingScore stay as they are.
			Score = StartingScore;
		}

		/// <summary>
		///     Gets if the score is below the starting score
		/// </summary>
		public bool IsScoreLessThanStartingScore()
		{
			return Score < StartingScore;
		}
	}
}
