/*
 * Keeps one player's running statistics inside a facility session summary. Kill, death, shot, hit,
 * win and score counters are stored, and totals, accuracy, kill/death ratio and display strings
 * are worked out from them each time they are read. The streak methods only ever raise the stored
 * maximums. RemoveData takes one MatchPlayer's numbers back out of the counters and then
 * recomputes the stored per-minute rates from what remains. The "before session" snapshot fields
 * are left alone by every method here.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
	public class FacilitySessionSummaryPlayer : IFacilitySessionSummaryPlayer
	{
		public FacilitySessionSummaryPlayer()
		{
			Id = Guid.NewGuid();
		}

		[Key]
		public Guid Id { get; set; }

		[ForeignKey("Player")]
		public int PlayerId { get; set; }
		public virtual Player Player { get; set; }

		[ForeignKey("FacilitySessionSummary")]
		public Guid FacilitySessionSummaryId { get; set; }
		public virtual FacilitySessionSummary FacilitySessionSummary { get; set; }

		#region Player Stats

		[Display(Name = "LargestKillStreak", ResourceType = typeof(DisplayResources))]
		public int LargestKillStreak { get; set; }

		[Display(Name = "Kills", ResourceType = typeof(DisplayResources))]
		public int Kills { get; set; }
		/// <summary>
		/// These are breakdowns of Kills. RemoveData takes a match's whole Kills count off the one
		/// difficulty bucket that matches that match's DifficultyFlag.
		/// </summary>
		public int KillsFromChallengerVsChallenger { get; set; }
		public int KillsAsVeteran { get; set; }
		public int KillsAsElite { get; set; }
		public int KillsAsLegendary { get; set; }

		[Display(Name = "Deaths", ResourceType = typeof(DisplayResources))]
		public int Deaths { get; set; }
		public int DeathsFromChallengerVsChallenger { get; set; }
		public int DeathsAsVeteran { get; set; }
		public int DeathsAsElite { get; set; }
		public int DeathsAsLegendary { get; set; }

		public int Respawns { get; set; }

		[Display(Name = "ShotsFired", ResourceType = typeof(DisplayResources))]
		public int ShotsFired { get; set; }

		/// <summary>
		/// This value is not stored and is rebuilt on every read as the sum of 16 counters. The sum
		/// includes the game-mode capture and takeover counters, so those count as hits when
		/// Accuracy is computed.
		/// </summary>
		public int ShotsHit
		{
			get
			{
				return ShotsHitBackLeft
					+ ShotsHitBackRight
					+ ShotsHitBell
					+ ShotsHitChest
					+ ShotsHitDominationTakeovers
					+ ShotsHitFrontBottomLeft
					+ ShotsHitFrontBottomRight
					+ ShotsHitFrontTopLeft
					+ ShotsHitFrontTopRight
					+ ShotsHitGun
					+ ShotsHitHackerTakeovers
					+ ShotsHitHeadshot
					+ ShotsHitPlatoonCaptures
					+ ShotsHitReconCaptures
					+ ShotsHitRushCaptures
					+ ShotsHitWhackAMole;
			}
		}

		[Display(Name = "Headshots", ResourceType = typeof(DisplayResources))]
		public int ShotsHitHeadshot { get; set; }
		public int ShotsHitFrontTopLeft { get; set; }
		public int ShotsHitFrontTopRight { get; set; }
		public int ShotsHitFrontBottomLeft { get; set; }
		public int ShotsHitFrontBottomRight { get; set; }
		public int ShotsHitBackLeft { get; set; }
		public int ShotsHitBackRight { get; set; }
		public int ShotsHitChest { get; set; }
		public int ShotsHitGun { get; set; }

		public int TimesHitHeadshot { get; set; }
		public int TimesHitFrontTopLeft { get; set; }
		public int TimesHitFrontTopRight { get; set; }
		public int TimesHitFrontBottomLeft { get; set; }
		public int TimesHitFrontBottomRight { get; set; }
		public int TimesHitBackLeft { get; set; }
		public int TimesHitBackRight { get; set; }
		public int TimesHitOperator { get; set; }
		public int TimesHitGun { get; set; }
		public int TimesHitChest { get; set; }
		/// <summary>
		/// Sums the ten TimesHit counters. This includes TimesHitOperator, which has no ShotsHit
		/// counterpart.
		/// </summary>
		public int TimesHit
		{
			get { return TimesHitHeadshot + TimesHitFrontTopLeft + TimesHitFrontTopRight + TimesHitFrontBottomLeft + TimesHitFrontBottomRight + TimesHitBackLeft + TimesHitBackRight + TimesHitOperator + TimesHitGun + TimesHitChest; }
		}

		[Display(Name = "Wins", ResourceType = typeof(DisplayResources))]
		public int Wins { get; set; }

		[Display(Name = "Losses", ResourceType = typeof(DisplayResources))]
		public int Losses { get; set; }

		/// <summary>
		/// This is an absolute difference, so the sign is lost: 3 wins and 5 losses give 2, and so
		/// do 5 wins and 3 losses.
		/// </summary>
		public int WinLossDelta { get {  return Math.Abs(Wins - Losses); } }

		[Display(Name = "TimePlayed", ResourceType = typeof(DisplayResources))]
		public long TimePlayed { get; set; }

		[Display(Name = "TopPlayerFinish", ResourceType = typeof(DisplayResources))]
		public int TopPlayerFinishes { get; set; }

		public int Score { get; set; }
		public int ScoreFromBonus { get; set; }

		//Kept for data purposes
		public int ScoreBeforeSession { get; set; }
		public double AccuracyBeforeSession { get; set; }
		public double KillDeathRatioBeforeSession { get; set; }
		public double ScorePerMinuteBeforeSession { get; set; }

		/// <summary>
		/// These are stored values, not calculated ones. RemoveData recomputes both from the Kills,
		/// Score and TimePlayed that remain.
		/// </summary>
		public double KillsPerMinute { get; set; }
		public double ScorePerMinute { get; set; }

		#region Apocalypse game specific

		[Display(Name = "BellHits", ResourceType = typeof(DisplayResources))]
		public int ShotsHitBell { get; set; }
		[Display(Name = "DominationTakeovers", ResourceType = typeof(DisplayResources))]
		public int ShotsHitDominationTakeovers { get; set; }
		public int ShotsHitWhackAMole { get; set; }
		public int ShotsHitReconCaptures { get; set; }
		public int ShotsHitPlatoonCaptures { get; set; }
		public int ShotsHitRushCaptures { get; set; }
		public int ShotsHitHackerTakeovers { get; set; }

		public int LargestKillStreakBeforeHit { get; set; }

		#endregion

		#endregion

		#region Calculated fields

		public string AccuracyPercentageDisplay
		{
			// Formats Accuracy as a whole percent and strips any space the culture puts before the
			// sign, so 0.75 shows as "75%".
			get { return Accuracy.ToString("P0").Replace(" ", ""); }
		}

		//This information is calculated 'live' on the match so we can use it directly
		public double Accuracy
		{
			// With 30 hits from 40 shots the result is 0.75. The Math.Min cap keeps it from going
			// above 1.0, so 45 hits from 40 shots still gives 1.0.
			get
			{
				if (ShotsFired == 0)
				{
					//No shots fired; avoid Div-By-0 errors and show player as 100% accurate
					return 1.0;
				}

				//Calculation needs to avoid over 100% accuracy, which was previously possible (no more)
				return Math.Min((double)ShotsHit / (double)ShotsFired, 1.0);
			}
		}

		public string KillDeathRatioDisplay
		{
			get
			{
				// Follows the same rule as KillDeathRatio, formatted to two decimals. For example,
				// 9 kills and 4 deaths give "2.25", and 7 kills with 0 deaths give "7.00".
				return (Deaths == 0 ? (double)Kills : Kills / (double)Deaths).ToString("N2");
			}
		}

		//This information is calculated 'live' on the match so we can use it directly
		public double KillDeathRatio
		{
			get
			{
				// When there are no deaths, the kill count itself is used as the ratio instead of
				// dividing by zero.
				if (Deaths == 0)
				{
					return (double)Kills;
				}
				else
				{
					return (double)Kills / (double)Deaths;
				}
			}
		}

		public string ScorePerMinuteDisplay
		{
			get
			{
				return ScorePerMinute.ToString("N2");
			}
		}

		public virtual FacilitySessionSummaryPlayerSurvey FacilitySessionSummaryPlayerSurvey { get; set; }
		public bool ShouldCreateCoupon { get; set; }

		/// <summary>
		/// Adds this session's score to the snapshot taken before the session, so a Score of 1500
		/// with a ScoreBeforeSession of 300 gives 1800.
		/// </summary>
		public int TotalScore { get { return Score + ScoreBeforeSession; } }

		public virtual ICollection<MailMessageLog> MailMessageLogs { get; set; }

		#endregion

		#region Methods

		//Called at the end of the game to update the final largest kill streak of the player, after each match
		//	player must be hit to perform calculations.
		public void UpdateToLargestKillStreak(int largestKillStreak)
		{
			//See if this match has a larger kill streak
			if (largestKillStreak > LargestKillStreak)
			{
				LargestKillStreak = largestKillStreak;
			}
		}

		//Update 'largest kill streak before hit' if player has updated one
		//	player must be hit to perform calculations.
		public void UpdateLargestKillStreakBeforeHit(int largestKillStreakBeforeHit)
		{
			if (largestKillStreakBeforeHit > LargestKillStreakBeforeHit)
			{
				LargestKillStreakBeforeHit = largestKillStreakBeforeHit;
			}
		}

		/// <summary>
		/// Each update only ever raises its stored value, so the order of the two calls does not
		/// matter, and a smaller value passed in leaves the stored one unchanged.
		/// </summary>
		public void UpdateStreaks(int largestKillStreak, int largestKillStreakBeforeHit)
		{
			UpdateToLargestKillStreak(largestKillStreak);
			UpdateLargestKillStreakBeforeHit(largestKillStreakBeforeHit);
		}

		/// <summary>
		/// A maximum cannot be taken apart by subtraction, so a streak is set to 0 when the match's
		/// streak equals the stored one and is kept otherwise. For example, with a stored 8, a
		/// match streak of 8 resets it to 0 and a match streak of 5 leaves 8. All the other
		/// counters are reduced by the match's values.
		/// </summary>
		public void RemoveData(MatchPlayer player)
		{
			LargestKillStreak = player.LargestKillStreak == LargestKillStreak ? 0 : LargestKillStreak;
			LargestKillStreakBeforeHit = player.LargestKillStreakBeforeHit == LargestKillStreakBeforeHit ? 0 : LargestKillStreakBeforeHit;
			Kills -= player.Kills;
			KillsFromChallengerVsChallenger -= player.KillsFromChallengerVsChallenger;
			// Only the bucket for the match's difficulty changes; with any other flag, zero is
			// subtracted from it.
			KillsAsVeteran -= player.DifficultyFlag == DifficultyFlag.Veteran ? player.Kills : 0; 
			KillsAsElite -= player.DifficultyFlag == DifficultyFlag.Elite ? player.Kills : 0; 
			KillsAsLegendary -= player.DifficultyFlag == DifficultyFlag.Legendary ? player.Kills : 0;
			Deaths -= player.Deaths;
			DeathsFromChallengerVsChallenger -= player.DeathsFromChallengerVsChallenger;
			DeathsAsVeteran -= player.DifficultyFlag == DifficultyFlag.Veteran ? player.Deaths : 0; 
			DeathsAsElite -= player.DifficultyFlag == DifficultyFlag.Elite ? player.Deaths : 0; 
			DeathsAsLegendary -= player.DifficultyFlag == DifficultyFlag.Legendary ? player.Deaths : 0;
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
            // A winning match takes away one win; any other match takes away one loss.
            Wins -= player.Winner ? 1 : 0;
            Losses -= !player.Winner ? 1 : 0;
            TimePlayed -= player.TimePlayed;
            TopPlayerFinishes -= player.TopPlayerFinish ? 1 : 0;
            Score -= player.Score;
            
            ScoreFromBonus -= player.ScoreFromBonus;
            ShotsHitBell -= player.ShotsHitBell;
            ShotsHitDominationTakeovers -= player.ShotsHitDominationTakeovers;
            ShotsHitWhackAMole -= player.ShotsHitWhackAMole;
            ShotsHitReconCaptures -= player.ShotsHitReconCaptures;
            ShotsHitPlatoonCaptures -= player.ShotsHitPlatoonCaptures;
            ShotsHitRushCaptures -= player.ShotsHitRushCaptures;
            ShotsHitHackerTakeovers -= player.ShotsHitHackerTakeovers;

			//Update KPM/SPM
			var timePlayed = new TimeSpan(TimePlayed).TotalMinutes;
			// This runs after the subtractions, so the rates reflect what remains. With 20 kills
			// over 6,000,000,000 ticks (10 minutes) the rate is 2.0. With zero minutes, the raw
			// Kills and Score counts are stored as the rates.
			KillsPerMinute = timePlayed == 0 ? Kills : Kills / timePlayed;
			ScorePerMinute = timePlayed == 0 ? Score : Score / timePlayed;
		}
		#endregion
	}
}
