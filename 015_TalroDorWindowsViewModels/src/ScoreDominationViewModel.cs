/*
 * Tracks a team's domination score, which grows while the team holds boxes. AddDominationBox
 * starts a 500 ms timer, which stops when the count returns to zero or on StopScoring or Reset.
 * Each tick adds half a point per box held. Elapsed runs on a thread-pool thread, so Score changes
 * arrive off the UI thread.
 */
using System;
using System.Timers;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class ScoreDominationViewModel : BaseViewModel<ScoreDominationViewModel>
    {
        private readonly Timer _updateTimer;

        public ScoreDominationViewModel(MatchTeamViewModel team, Double maxScore)
        {
            MaxScore = maxScore;
            Team = team;

            _updateTimer = new Timer(500);
            _updateTimer.Elapsed += UpdateTimerOnElapsed;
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
        /// Gets or sets the domination boxes controlled.
        /// </summary>
        /// <value>The domination boxes controlled.</value>
        public int DominationBoxesControlled
        {
            get { return GetValue(c => c.DominationBoxesControlled); }
            set { SetValue(c => c.DominationBoxesControlled, value); }
        }

        /// <summary>
        /// Gets or sets the score.
        /// </summary>
        /// <value>The score.</value>
        public Double Score
        {
            // Only the read is capped, so the stored value can run past the cap. For example, with
            // MaxScore 100 and a stored 101.5, the getter returns 100.
            get { return Math.Min(MaxScore, GetValue(c => c.Score)); }
            set { SetValue(c => c.Score, value); }
        }

        /// <summary>
        /// Gets or sets the max score.
        /// </summary>
        /// <value>The max score.</value>
        public Double MaxScore
        {
            get { return GetValue(c => c.MaxScore); }
            // Score is named with the cap because the value read from Score depends on MaxScore.
            set { SetValue(c => c.MaxScore, value, c => c.Score); }
        }

        public void AddDominationBox()
        {
            DominationBoxesControlled += 1;
            _updateTimer.Start();
        }

        public void RemoveDominationBox()
        {
            DominationBoxesControlled -= 1;

            if (DominationBoxesControlled == 0)
                _updateTimer.Stop();
        }

        public void StopScoring()
        {
            _updateTimer.Stop();
        }

        public void Reset()
        {
            StopScoring();
            Score = 0d;
            DominationBoxesControlled = 0;
        }

        private void UpdateTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            if (DominationBoxesControlled == 0)
                return;

            // With 3 boxes, each 500 ms tick adds 1.5, which is 3 points per second, or one point
            // per box per second.
            Score += (DominationBoxesControlled / 2d);
        }
    }
}
