using TalroDor.Web.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Aggregated statistics for one player in one session mode; derived per-minute, per-session
    /// and ratio columns are computed by the database and are read-only here.
    /// </summary>
    public abstract class PlayerRanking
    {
        #region Key

        /// <summary>
        /// Composite key with SessionMode; column orders 1 and 3 fix the key sequence, so changing
        /// them alters the key layout.
        /// </summary>
        [Key]
        [Column(Order = 1), ForeignKey("Player")]
        public int PlayerId { get; set; }

        public virtual Player Player { get; set; }

        [Key]
        [Column(Order = 3)]
        public SessionMode SessionMode { get; set; }

        #endregion

        /// <summary>
        /// Not touched by either RemoveData overload, so it is left unchanged when a match is
        /// removed.
        /// </summary>
        public int SessionCount { get; set; }

        #region Score

        /// <summary>
        /// The score of all available players.
        /// </summary>
        public int Score { get; set; }

        /// <summary>
        /// The bonus portion of the score.
        /// </summary>
        public int ScoreFromBonus { get; set; }

        /// <summary>
        /// The score earned per minute.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal ScorePerMinute { get; private set; }

        /// <summary>
        /// The score earned per session.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal ScorePerSession { get; private set; }

        #endregion

        #region Kills

        /// <summary>
        /// The largest kill streak.
        /// </summary>
        public int LargestKillStreak { get; set; }

        /// <summary>
        /// The largest kill streak before getting shot.
        /// </summary>
        public int LargestKillStreakBeforeHit { get; set; }

        /// <summary>
        /// The kills earned.
        /// </summary>
        public int Kills { get; set; }

        /// <summary>
        /// The kill earned per minute.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal KillsPerMinute { get; private set; }

        /// <summary>
        /// The total kill death ratio.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal KillDeathRatio { get; private set; }

        /// <summary>
        /// The kills earned per session.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal KillsPerSession { get; private set; }

        /// <summary>
        /// The kills earned while the players are challengers from killing.
        /// </summary>
        public int KillsFromChallengerVsChallenger { get; set; }

        /// <summary>
        /// The kills earned at the difficulty level Veteran.
        /// </summary>
        public int KillsAsVeteran { get; set; }

        /// <summary>
        /// The kills earned at the difficulty level Elite.
        /// </summary>
        public int KillsAsElite { get; set; }

        /// <summary>
        /// The kills earned at the difficulty level Legendary.
        /// </summary>
        public int KillsAsLegendary { get; set; }
        #endregion

        #region Deaths

        /// <summary>
        /// The deaths created.
        /// </summary>
        public int Deaths { get; set; }
        
        /// <summary>
        /// The deaths created while the players are challengers from killing.
        /// </summary>
        public int DeathsFromChallengerVsChallenger { get; set; }

        /// <summary>
        /// The deaths created at the difficulty level Veteran.
        /// </summary>
        public int DeathsAsVeteran { get; set; }

        /// <summary>
        /// The deaths created at the difficulty level Elite.
        /// </summary>
        public int DeathsAsElite { get; set; }

        /// <summary>
        /// The deaths created at the difficulty level Legendary.
        /// </summary>
        public int DeathsAsLegendary { get; set; }

        /// <summary>
        /// The times calling a respawn.
        /// </summary>
        public int Respawns { get; set; }

        #region Streaks

        /// <summary>
        /// The current kill streak.
        /// </summary>
        public int CurrentStreak { get; set; }

        /// <summary>
        /// The best kill streak.
        /// </summary>
        public int BestStreak { get; set; }

        /// <summary>
        /// The worst kill streak.
        /// </summary>
        public int WorstStreak { get; set; }

        #endregion

        #endregion

        #region Accuracies

        /// <summary>
        /// The shot fired.
        /// </summary>
        public int ShotsFired { get; set; }

        #region Hits

        /// <summary>
        /// The number of hits on objectives.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public int ShotsHitObjectives { get; private set; }

        /// <summary>
        /// The shots hit.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public int ShotsHit { get; private set; }

        /// <summary>
        /// The accuracy.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal Accuracy { get; private set; }

        /// <summary>
        /// The shots on opponent's head.
        /// </summary>
        public int ShotsHitHeadshot { get; set; }

        /// <summary>
        /// The shots on opponent's front top left.
        /// </summary>
        public int ShotsHitFrontTopLeft { get; set; }

        /// <summary>
        /// The shots on opponent's front top right.
        /// </summary>
        public int ShotsHitFrontTopRight { get; set; }

        /// <summary>
        /// The shots on opponent's front bottom left.
        /// </summary>
        public int ShotsHitFrontBottomLeft { get; set; }

        /// <summary>
        /// The shots on opponent's front bottom right.
        /// </summary>
        public int ShotsHitFrontBottomRight { get; set; }

        /// <summary>
        /// The shots on opponent's back left.
        /// </summary>
        public int ShotsHitBackLeft { get; set; }

        /// <summary>
        /// The shots on opponent's back right.
        /// </summary>
        public int ShotsHitBackRight { get; set; }

        /// <summary>
        /// The shots on opponent's chest.
        /// </summary>
        public int ShotsHitChest { get; set; }

        /// <summary>
        /// The shots on opponent's gun.
        /// </summary>
        public int ShotsHitGun { get; set; }

        /// <summary>
        /// The shots on bells.
        /// </summary>
        public int ShotsHitBell { get; set; }

        /// <summary>
        /// The shots on poles during domination takeovers.
        /// </summary>
        public int ShotsHitDominationTakeovers { get; set; }

        /// <summary>
        /// The shots on poles during whack-a-mole.
        /// </summary>
        public int ShotsHitWhackAMole { get; set; }

        /// <summary>
        /// The shots on poles during recon captures.
        /// </summary>
        public int ShotsHitReconCaptures { get; set; }

        /// <summary>
        /// The shots on poles during platoon captures.
        /// </summary>
        public int ShotsHitPlatoonCaptures { get; set; }

        /// <summary>
        /// The shots on poles during rush captures.
        /// </summary>
        public int ShotsHitRushCaptures { get; set; }

        /// <summary>
        /// The shots on poles during hacker takeovers.
        /// </summary>
        public int ShotsHitHackerTakeovers { get; set; }
        #endregion

        #region Times Hit

        /// <summary>
        /// The times come in contact with enemies shots on their head.
        /// </summary>
        public int TimesHitHeadshot { get; set; }

        /// <summary>
        /// The times come in contact with enemies shots on their front top left.
        /// </summary>
        public int TimesHitFrontTopLeft { get; set; }

        /// <summary>
        /// The times come in contact with enemies shots on their front top right.
        /// </summary>
        public int TimesHitFrontTopRight { get; set; }

        /// <summary>
        /// The times come in contact with enemies shots on their front bottom left.
        /// </summary>
        public int TimesHitFrontBottomLeft { get; set; }

        /// <summary>
        /// The times come in contact with enemies shots on their front bottom right.
        /// </summary>
        public int TimesHitFrontBottomRight { get; set; }

        /// <summary>
        /// The times come in contact with enemies shots on their back left.
        /// </summary>
        public int TimesHitBackLeft { get; set; }

        /// <summary>
        /// The times come in contact with enemies shots on their back right.
        /// </summary>
        public int TimesHitBackRight { get; set; }

        /// <summary>
        /// The times come in contact with enemies shots on their operator.
        /// </summary>
        public int TimesHitOperator { get; set; }

        /// <summary>
        /// The times come in contact with enemies shots on their gun.
        /// </summary>
        public int TimesHitGun { get; set; }

        /// <summary>
        /// The times come in contact with enemies shots on their chest.
        /// </summary>
        public int TimesHitChest { get; set; }

        /// <summary>
        /// The total times hit.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public int TimesHit { get; private set; }
        #endregion
        #endregion

        #region Leaderboards

        #region Wins Losses

        /// <summary>
        /// The number of wins.
        /// </summary>
        public int Wins { get; set; }

        /// <summary>
        /// The number of losses.
        /// </summary>
        public int Losses { get; set; }

        /// <summary>
        /// The win loss ratio.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal WinLossRatio { get; private set; }

        #endregion

        /// <summary>
        /// The time spent playing in ticks (<see cref = "TimeSpan" />).
        /// </summary>
        public long TimePlayed { get; set; }

        #region Top Player Finishes

        /// <summary>
        /// How many times the players are the top players earned.
        /// </summary>
        public int TopPlayerFinishes { get; set; }
        #endregion

        /// <summary>
        /// Whether or not to hide this player in the leaderboards.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public bool HideFromLeaderboard { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Only raises the stored streak; a smaller or equal value leaves it as is, so calls in any
        /// order give the maximum.
        /// </summary>
        public void UpdateToLargestKillStreak(int largestKillStreak)
        {
            if (largestKillStreak > LargestKillStreak)
            {
                LargestKillStreak = largestKillStreak;
            }
        }

        /// <summary>
        /// Same rule as the streak above: keeps the maximum seen.
        /// </summary>
        public void UpdateLargestKillStreakBeforeHit(int largestKillStreakBeforeHit)
        {
            if (largestKillStreakBeforeHit > LargestKillStreakBeforeHit)
            {
                LargestKillStreakBeforeHit = largestKillStreakBeforeHit;
            }
        }

        /// <summary>
        /// Applies both maximum updates independently; neither depends on the other.
        /// </summary>
        public void UpdateStreaks(int largestKillStreak, int largestKillStreakBeforeHit)
        {
            UpdateToLargestKillStreak(largestKillStreak);
            UpdateLargestKillStreakBeforeHit(largestKillStreakBeforeHit);
        }

        /// <summary>
        /// Subtracts one match's counts from the totals; it must be given the same data that was
        /// added, or counters can go negative.
        /// </summary>
        public virtual void RemoveData(MatchPlayer player)
        {
            // A maximum cannot be un-merged, so if this match held the record it is reset to 0
            // rather than to the previous best; otherwise it is kept.
            LargestKillStreak = (player.LargestKillStreak == LargestKillStreak ? 0 : LargestKillStreak);
            // Same reset-to-zero rule, written as a subtraction: equal values give 0, others leave
            // the field unchanged.
            LargestKillStreakBeforeHit = LargestKillStreakBeforeHit - (player.LargestKillStreakBeforeHit == LargestKillStreakBeforeHit ? LargestKillStreakBeforeHit : 0);
            Kills -= player.Kills;
            KillsFromChallengerVsChallenger -= player.KillsFromChallengerVsChallenger;
            // A match carries one difficulty, so all its kills come off exactly one of the three
            // difficulty totals, or none.
            KillsAsVeteran -= (player.DifficultyFlag == DifficultyFlag.Veteran ? player.Kills : 0);
            KillsAsElite -= (player.DifficultyFlag == DifficultyFlag.Elite ? player.Kills : 0);
            KillsAsLegendary -= (player.DifficultyFlag == DifficultyFlag.Legendary ? player.Kills : 0);
            Deaths -= player.Deaths;
            DeathsFromChallengerVsChallenger -= player.DeathsFromChallengerVsChallenger;
            // Deaths follow the same single-difficulty rule as kills.
            DeathsAsVeteran -= (player.DifficultyFlag == DifficultyFlag.Veteran ? player.Deaths : 0);
            DeathsAsElite -= (player.DifficultyFlag == DifficultyFlag.Elite ? player.Deaths : 0);
            DeathsAsLegendary -= (player.DifficultyFlag == DifficultyFlag.Legendary ? player.Deaths : 0);
            Respawns -= player.Respawns;
            ShotsFired -= player.ShotsFired;
            ShotsHitHeadshot -= player.ShotsHitHeadshot;
            ShotsHitFrontTopLeft -= player.ShotsHitFrontTopLeft;
            ShotsHitFrontTopRight -= player.ShotsHitFrontTopRight;
            ShotsHitFrontBottomLeft -= player.ShotsHitFrontBottomLeft;
            ShotsHitFrontBottomRight -= player.ShotsHitFrontBottomRight;
            ShotsHitBackLeft -= player.ShotsHitBackLeft;
            ShotsHitBackRight -= player.ShotsHitBackRight;
            ShotsHitChest -= player.ShotsHitChest;
            ShotsHitGun -= player.ShotsHitGun;
            ShotsHitBell -= player.ShotsHitBell;
            ShotsHitDominationTakeovers -= player.ShotsHitDominationTakeovers;
            ShotsHitWhackAMole -= player.ShotsHitWhackAMole;
            ShotsHitReconCaptures -= player.ShotsHitReconCaptures;
            ShotsHitPlatoonCaptures -= player.ShotsHitPlatoonCaptures;
            ShotsHitRushCaptures -= player.ShotsHitRushCaptures;
            ShotsHitHackerTakeovers -= player.ShotsHitHackerTakeovers;
            TimesHitHeadshot -= player.TimesHitHeadshot;
            TimesHitFrontTopLeft -= player.TimesHitFrontTopLeft;
            TimesHitFrontTopRight -= player.TimesHitFrontTopRight;
            TimesHitFrontBottomLeft -= player.TimesHitFrontBottomLeft;
            TimesHitFrontBottomRight -= player.TimesHitFrontBottomRight;
            TimesHitBackLeft -= player.TimesHitBackLeft;
            TimesHitBackRight -= player.TimesHitBackRight;
            TimesHitOperator -= player.TimesHitOperator;
            TimesHitGun -= player.TimesHitGun;
            TimesHitChest -= player.TimesHitChest;
            // A match counts as exactly one win or one loss, so one of these two drops by 1.
            Wins -= player.Winner ? 1 : 0;
            Losses -= !player.Winner ? 1 : 0;
            TimePlayed -= player.TimePlayed;
            TopPlayerFinishes -= player.TopPlayerFinish ? 1 : 0;
            Score -= player.Score;
            ScoreFromBonus -= player.ScoreFromBonus;
        }

        /// <summary>
        /// Same removal for a session summary, which already holds per-difficulty and win/loss
        /// totals, so they are subtracted directly.
        /// </summary>
        public void RemoveData(FacilitySessionSummaryPlayer player)
        {
            // Same reset-to-zero rule for maxima as the match overload.
            LargestKillStreak = (player.LargestKillStreak == LargestKillStreak ? 0 : LargestKillStreak);
            LargestKillStreakBeforeHit = LargestKillStreakBeforeHit - (player.LargestKillStreakBeforeHit == LargestKillStreakBeforeHit ? LargestKillStreakBeforeHit : 0);
            Kills -= player.Kills;
            KillsFromChallengerVsChallenger -= player.KillsFromChallengerVsChallenger;
            KillsAsVeteran -= player.KillsAsVeteran;
            KillsAsElite -= player.KillsAsElite;
            KillsAsLegendary -= player.KillsAsLegendary;
            Deaths -= player.Deaths;
            DeathsFromChallengerVsChallenger -= player.DeathsFromChallengerVsChallenger;
            DeathsAsVeteran -= player.DeathsAsVeteran;
            DeathsAsElite -= player.DeathsAsElite;
            DeathsAsLegendary -= player.DeathsAsLegendary;
            Respawns -= player.Respawns;
            ShotsFired -= player.ShotsFired;
            ShotsHitHeadshot -= player.ShotsHitHeadshot;
            ShotsHitFrontTopLeft -= player.ShotsHitFrontTopLeft;
            ShotsHitFrontTopRight -= player.ShotsHitFrontTopRight;
            ShotsHitFrontBottomLeft -= player.ShotsHitFrontBottomLeft;
            ShotsHitFrontBottomRight -= player.ShotsHitFrontBottomRight;
            ShotsHitBackLeft -= player.ShotsHitBackLeft;
            ShotsHitBackRight -= player.ShotsHitBackRight;
            ShotsHitChest -= player.ShotsHitChest;
            ShotsHitGun -= player.ShotsHitGun;
            ShotsHitBell -= player.ShotsHitBell;
            ShotsHitDominationTakeovers -= player.ShotsHitDominationTakeovers;
            ShotsHitWhackAMole -= player.ShotsHitWhackAMole;
            ShotsHitReconCaptures -= player.ShotsHitReconCaptures;
            ShotsHitPlatoonCaptures -= player.ShotsHitPlatoonCaptures;
            ShotsHitRushCaptures -= player.ShotsHitRushCaptures;
            ShotsHitHackerTakeovers -= player.ShotsHitHackerTakeovers;
            TimesHitHeadshot -= player.TimesHitHeadshot;
            TimesHitFrontTopLeft -= player.TimesHitFrontTopLeft;
            TimesHitFrontTopRight -= player.TimesHitFrontTopRight;
            TimesHitFrontBottomLeft -= player.TimesHitFrontBottomLeft;
            TimesHitFrontBottomRight -= player.TimesHitFrontBottomRight;
            TimesHitBackLeft -= player.TimesHitBackLeft;
            TimesHitBackRight -= player.TimesHitBackRight;
            TimesHitOperator -= player.TimesHitOperator;
            TimesHitGun -= player.TimesHitGun;
            TimesHitChest -= player.TimesHitChest;
            Wins -= player.Wins;
            Losses -= player.Losses;
            TimePlayed -= player.TimePlayed;
            TopPlayerFinishes -= player.TopPlayerFinishes;
            Score -= player.Score;
            ScoreFromBonus -= player.ScoreFromBonus;
        }
        #endregion
    }
}
