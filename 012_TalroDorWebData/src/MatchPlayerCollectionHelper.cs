/*
 * Aggregates match players in one pass in the constructor. It takes the highest kill streak and
 * sums the score, shots and time played, and it counts top-player finishes. Accuracy is built from
 * the summed shot counts.
 */
using System;
using System.Collections.Generic;
using TalroDor.Web.Data.Helpers;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data
{
    public class MatchPlayerCollectionHelper
    {
        private readonly AccuracyHelper _accuracyHelper;
		
		public MatchPlayerCollectionHelper(IEnumerable<MatchPlayer> matchPlayers)
        {
            foreach (var matchPlayer in matchPlayers)
            {
                // MaxKillStreak starts at zero, so with no players it stays 0.
                if (matchPlayer.LargestKillStreak > MaxKillStreak)
                {
                    MaxKillStreak = matchPlayer.LargestKillStreak;
                }

                SumScore += matchPlayer.Score;

                if (matchPlayer.TopPlayerFinish)
                {
                    CountMostValuablePlayer++;
                }

                SumTimePlayed += matchPlayer.TimePlayed;

                ShotsFired += matchPlayer.ShotsFired;
                ShotsHit += matchPlayer.ShotsHit;

            }

            _accuracyHelper = new AccuracyHelper(ShotsFired, ShotsHit);
        }

        public double Accuracy
        {
            get { return _accuracyHelper.Accuracy; }
        }

        public int CountMostValuablePlayer { get; private set; }

        public int MaxKillStreak { get; private set; }

        public double ScorePerMinute
        {
            get
            {
				// SumTimePlayed is read as ticks. For example, 1,200,000,000 ticks is 120 seconds,
				// or 2 minutes, so a summed score of 300 gives 150 per minute. With no time
				// played, the double division yields infinity or NaN instead of throwing.
				var span = new TimeSpan(SumTimePlayed);
				var totalMinutes = span.TotalMinutes;

				return SumScore / totalMinutes;
            }
        }

        public int SumScore { get; private set; }

        private long SumTimePlayed { get; set; }

        public int ShotsFired{ get; private set; }

        public int ShotsHit { get; private set; }

        public string DisplayAccuracy
        {
            get { return _accuracyHelper.DisplayAccuracy; }
        }
    }
}
