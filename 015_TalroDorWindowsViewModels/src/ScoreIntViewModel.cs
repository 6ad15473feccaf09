using System;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Whole-number team score that can be counted up or down, with a floor and a remembered
    /// starting value for Reset.
    /// </summary>
    public class ScoreIntViewModel : BaseViewModel<ScoreIntViewModel>
    {
        private readonly int _startingScore;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScoreIntViewModel"/> class.
        /// </summary>
        /// <param name="team">The team.</param>
        /// <param name="startingScore">The starting score.</param>
        /// <param name="minimumScore">The minimum score.</param>
        public ScoreIntViewModel(MatchTeamViewModel team, int startingScore, int minimumScore)
        {
            _startingScore = startingScore;
            Team = team;
            Score = startingScore;
            MinimumScore = minimumScore;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScoreIntViewModel"/> class.
        /// </summary>
        /// <param name="team">The team.</param>
        /// <param name="startingScore">The starting score.</param>
        public ScoreIntViewModel(MatchTeamViewModel team, int startingScore)
            : this(team, startingScore, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScoreIntViewModel"/> class.
        /// </summary>
        /// <param name="team">The team.</param>
        public ScoreIntViewModel(MatchTeamViewModel team)
            : this(team, 0, 0)
        {
        }

        /// <summary>
        /// Gets or sets the team.
        /// </summary>
        /// <value>The team.</value>
        public MatchTeamViewModel Team
        {
            get { return GetValue(c => c.Team); }
            set { SetValue(c => c.Team, value); }
        }

        /// <summary>
        /// Gets or sets the score.
        /// </summary>
        /// <value>The score.</value>
        public int Score
        {
            get { return GetValue(c => c.Score); }
            set { SetValue(c => c.Score, value); }
        }

        /// <summary>
        /// Gets or sets the minimum score.
        /// </summary>
        /// <value>The minimum score.</value>
        public int MinimumScore
        {
            get { return GetValue(c => c.MinimumScore); }
            set { SetValue(c => c.MinimumScore, value); }
        }

        public void IncrementScore()
        {
            // No upper bound is applied. Only decrements are checked against MinimumScore.
            Score += 1;
        }

        /// <summary>
        /// Returns false and leaves the score unchanged when it is already at or below the floor.
        /// For example, with a floor of 0 and a score of 0, nothing is taken off.
        /// </summary>
        public Boolean DecrementScore()
        {
            if (Score <= MinimumScore)
                return false;

            Score -= 1;
            return true;
        }

        public void Reset()
        {
            Score = _startingScore;
        }

        /// <summary>
        /// True once the team has lost points overall. For example, starting at 10 and now at 9.
        /// </summary>
        public Boolean IsScoreLessThanStartingScore()
        {
            return Score < _startingScore;
        }
    }
}
