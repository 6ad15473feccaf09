/*
 * A read-only view over one GlobalPlayerRanking for display. Most properties forward to the
 * ranking or to its Player and User. Accuracy comes from an AccuracyHelper built once in the
 * constructor from the shots fired and hit. Rank is recomputed from the current score on each
 * access. The two functions use that rank: one expresses a score gain as a share of the rank's
 * score band, the other tells whether the gain crossed into the rank.
 */
using System;
using System.Globalization;
using TalroDor.Web.Data.Helpers;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Common;

namespace TalroDor.Web.Data
{
    public class GlobalPlayerRankingDataContext
    {
        #region Private Member Variables

        private readonly GlobalPlayerRanking _globalPlayerRanking;

        private readonly AccuracyHelper _accuracyHelper;

        #endregion

        #region Constructors

        public GlobalPlayerRankingDataContext(GlobalPlayerRanking globalPlayerRanking)
        {
            _globalPlayerRanking = globalPlayerRanking;

            // The shot counts are ints passed by value, so the helper keeps the numbers from
            // construction time.
            _accuracyHelper = new AccuracyHelper(globalPlayerRanking.ShotsFired, globalPlayerRanking.ShotsHit);
        }
        #endregion

        #region Public Properties

        public double Accuracy
        {
            get { return _accuracyHelper.Accuracy; }
        }

        public int ShotsFired
        {
            get { return _globalPlayerRanking.ShotsFired; }
        }

        public int ShotsHit
        {
            get { return _globalPlayerRanking.ShotsHit; }
        }

        public int Deaths
        {
            get { return _globalPlayerRanking.Deaths; }
        }

        public string EmailAddress
        {
            get
            {
                // Navigates Player and then User, so both must be non-null or this throws.
                return _globalPlayerRanking.Player.User.Email;
            }
        }

        public GlobalPlayerRanking GlobalPlayerRanking
        {
            get { return _globalPlayerRanking; }
        }

        public int Kills
        {
            get { return _globalPlayerRanking.Kills; }
        }

        public Guid LookupIdentity
        {
            get { return _globalPlayerRanking.Player.User.AlternateIdentifier; }
        }

        public Player Player
        {
            get { return _globalPlayerRanking.Player; }
        }

        public int PlayerId
        {
            get { return _globalPlayerRanking.PlayerId; }
        }

        public Rank Rank
        {
            get { return PlayerScore.GetPlayerRank(Score); }
        }

        public int Score
        {
            get { return _globalPlayerRanking.Score; }
        }

        public double ScorePerMinute
        {
            get { return (double) _globalPlayerRanking.ScorePerMinute; }
        }
        #endregion

        #region Public Functions

        public string ExperienceGained(int score)
        {
            // Example: a rank spanning 1000 to 2000 has a span of 1000, so a gain of 250 formats
            // as "25.00 %" under the invariant culture.
            var scoreSpan = Rank.MaxScore - Rank.MinScore;

            return ((double)score / scoreSpan).ToString("P2", CultureInfo.InvariantCulture);
        }

        public bool HasLeveledUp(int score)
        {
            // True when the score before this gain was below the current rank's minimum. Example:
            // Score 1050, gain 100 and MinScore 1000 give 950 < 1000, so the player leveled up.
            return Score - score < Rank.MinScore;
        }

        #endregion

        public string DisplayAccuracy
        {
            get { return _accuracyHelper.DisplayAccuracy; }
        }
    }
}
