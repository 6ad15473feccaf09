/*
 * Maps a player's score to a rank, which is a level, a title and the score band containing the
 * score. GetPlayerRank finds the first band in a fixed table whose upper bound exceeds the score.
 * It then splits the two wide bands into finer steps: Colonel Service Star into 25,000-point stars
 * and General into 100,000-point steps. The five-star General tier compares the score against a
 * static top score that persists between calls. SetTopPlayerScore and five-star lookups raise that
 * top score, so results for the highest scores depend on earlier calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Common
{
	public static class PlayerScore
	{
		/// <summary>
		/// These are the point widths of one colonel star and one general step, used by
		/// HandleColonelRank and HandleGeneralRank.
		/// </summary>
		private const int ColonelPrestiageScoreInterval = 25000;
		private const int GeneralPrestiageScoreInterval = 100000;

		public const int MaxPlayerScore = 2715000;
		public const int MaxLevel = 100;

		/// <summary>
		/// Bands are contiguous and ordered by MaxScore, and the first-match lookup depends on that
		/// order; each MinScore equals the previous MaxScore. Level 46 stands for levels 46 to 95
		/// and level 96 for levels 96 to 100; the handlers below fill in those levels.
		/// </summary>
		private static readonly List<Rank> Ranks = new List<Rank>
		{
			new() { Level = 1, MinScore = 0, MaxScore = 250, Title = "Private First Class" },
			new() { Level = 2, MinScore = 250, MaxScore = 1500, Title = "Private First Class" },
			new() { Level = 3, MinScore = 1500, MaxScore = 3000, Title = "Private First Class" },
			new() { Level = 4, MinScore = 3000, MaxScore = 4500, Title = "Private First Class" },
			new() { Level = 5, MinScore = 4500, MaxScore = 6000, Title = "Lance Corporal" },
			new() { Level = 6, MinScore = 6000, MaxScore = 8000, Title = "Lance Corporal" },
			new() { Level = 7, MinScore = 8000, MaxScore = 10000, Title = "Lance Corporal" },
			new() { Level = 8, MinScore = 10000, MaxScore = 12500, Title = "Lance Corporal" },
			new() { Level = 9, MinScore = 12500, MaxScore = 15000, Title = "Corporal" },
			new() { Level = 10, MinScore = 15000, MaxScore = 18000, Title = "Corporal" },
			new() { Level = 11, MinScore = 18000, MaxScore = 21000, Title = "Corporal" },
			new() { Level = 12, MinScore = 21000, MaxScore = 24000, Title = "Corporal" },
			new() { Level = 13, MinScore = 24000, MaxScore = 28000, Title = "Sergeant" },
			new() { Level = 14, MinScore = 28000, MaxScore = 32000, Title = "Sergeant" },
			new() { Level = 15, MinScore = 32000, MaxScore = 36000, Title = "Sergeant" },
			new() { Level = 16, MinScore = 36000, MaxScore = 40000, Title = "Sergeant" },
			new() { Level = 17, MinScore = 40000, MaxScore = 44000, Title = "Staff Sergeant" },
			new() { Level = 18, MinScore = 44000, MaxScore = 48000, Title = "Staff Sergeant" },
			new() { Level = 19, MinScore = 48000, MaxScore = 52000, Title = "Staff Sergeant" },
			new() { Level = 20, MinScore = 52000, MaxScore = 57000, Title = "Gunnery Sergeant" },
			new() { Level = 21, MinScore = 57000, MaxScore = 62000, Title = "Gunnery Sergeant" },
			new() { Level = 22, MinScore = 62000, MaxScore = 67000, Title = "Gunnery Sergeant" },
			new() { Level = 23, MinScore = 67000, MaxScore = 72000, Title = "Master Sergeant" },
			new() { Level = 24, MinScore = 72000, MaxScore = 77000, Title = "Master Sergeant" },
			new() { Level = 25, MinScore = 77000, MaxScore = 82000, Title = "Master Sergeant" },
			new() { Level = 26, MinScore = 82000, MaxScore = 87000, Title = "First Sergeant" },
			new() { Level = 27, MinScore = 87000, MaxScore = 92000, Title = "First Sergeant" },
			new() { Level = 28, MinScore = 92000, MaxScore = 97000, Title = "First Sergeant" },
			new() { Level = 29, MinScore = 97000, MaxScore = 102000, Title = "Master Gunnery Sergeant" },
			new() { Level = 30, MinScore = 102000, MaxScore = 107000, Title = "Master Gunnery Sergeant" },
			new() { Level = 31, MinScore = 107000, MaxScore = 112000, Title = "Master Gunnery Sergeant" },
			new() { Level = 32, MinScore = 112000, MaxScore = 118000, Title = "Sergeant Major" },
			new() { Level = 33, MinScore = 118000, MaxScore = 124000, Title = "Sergeant Major" },
			new() { Level = 34, MinScore = 124000, MaxScore = 130000, Title = "Sergeant Major" },
			new () { Level = 35, MinScore = 130000, MaxScore = 136000, Title = "Warrant Officer" },
			new() { Level = 36, MinScore = 136000, MaxScore = 142000, Title = "Chief Warrant Officer" },
			new() { Level = 37, MinScore = 142000, MaxScore = 148000, Title = "Chief Warrant Officer" },
			new() { Level = 38, MinScore = 148000, MaxScore = 154000, Title = "Chief Warrant Officer" },
			new() { Level = 39, MinScore = 154000, MaxScore = 160000, Title = "Chief Warrant Officer" },
			new() { Level = 40, MinScore = 160000, MaxScore = 170000, Title = "Second Lieutenant" },
			new() { Level = 41, MinScore = 170000, MaxScore = 180000, Title = "First Lieutenant" },
			new() { Level = 42, MinScore = 180000, MaxScore = 190000, Title = "Captain" },
			new() { Level = 43, MinScore = 190000, MaxScore = 205000, Title = "Major" },
			new() { Level = 44, MinScore = 205000, MaxScore = 220000, Title = "Lt. Colonel" },
			new() { Level = 45, MinScore = 220000, MaxScore = 240000, Title = "Colonel" },
			new() { Level = 46, MinScore = 240000, MaxScore = 1490000, Title = "Colonel Service Star" },
			new() { Level = 96, MinScore = 1490000, MaxScore = int.MaxValue, Title = "General" },
		};

		/// <summary>
		/// This is the highest score recorded so far. It only grows, starts at zero, and as a
		/// static field is shared by all callers and reset when the process restarts.
		/// </summary>
		private static int _topPlayerScore;

		public static Rank GetPlayerRank(int playerScore)
		{
			// A score equal to a band's MaxScore falls into the next band, so 249 gives level 1,
			// 250 gives level 2 and any negative score gives level 1. Only int.MaxValue reaches
			// the Last() fallback.
			var playerRank = Ranks.FirstOrDefault(x => playerScore < x.MaxScore) ?? Ranks.Last();

			switch (playerRank.Level)
			{
				case 46:
					playerRank = HandleColonelRank(playerRank, playerScore);
					break;

				case 96:
					playerRank = HandleGeneralRank(playerRank, playerScore);
					break;
			}

			return playerRank;
		}

		public static void SetTopPlayerScore(int playerScore)
		{
			// Keeps the larger of the two values, so reporting a lower score never lowers the
			// five-star threshold.
			_topPlayerScore = Math.Max(playerScore, _topPlayerScore);
		}

		private static Rank HandleColonelRank(Rank playerRank, int playerScore)
		{
			// Worked example: score 300000 gives (60000 / 25000) + 1 = 3 stars, so level 48, band
			// 290000 to 315000 and title Colonel Service Star 3. The top colonel score, 1489999,
			// gives star 50 and level 95.
			var starNumber = ((playerScore - playerRank.MinScore) / ColonelPrestiageScoreInterval) + 1;
			var starDelta = starNumber - 1;

			playerRank = new Rank()
			{
				Level = playerRank.Level + starDelta,
				MinScore = starDelta * ColonelPrestiageScoreInterval + playerRank.MinScore,
				MaxScore = starNumber * ColonelPrestiageScoreInterval + playerRank.MinScore,
				Title = $"Colonel Service Star {starNumber}"
			};

			return playerRank;
		}

		private static Rank HandleGeneralRank(Rank playerRank, int playerScore)
		{
			var starNumber = ((playerScore - playerRank.MinScore) / GeneralPrestiageScoreInterval) + 1;

			// From 1890000 (step 5), a score at or above the recorded top becomes five-star at
			// level 100 and raises the top score. Otherwise, scores from 1790000 up get four stars
			// at level 99, with MaxScore set to the recorded top or 1890000, whichever is larger.
			if (starNumber >= 5 && playerScore >= _topPlayerScore)
			{
				// 5 star: the top player's score is both the min and max score.
				_topPlayerScore = playerScore;

				playerRank = new Rank()
				{
					Level = playerRank.Level + 4,
					MinScore = _topPlayerScore,
					MaxScore = _topPlayerScore,
					Title = GetGeneralTitle(5)
				};
			}
			else if (starNumber >= 4)
			{
				// 4 star
				playerRank = new Rank()
				{
					Level = playerRank.Level + 3,
					MinScore = 300000 + playerRank.MinScore,
					MaxScore = Math.Max(_topPlayerScore, 400000 + playerRank.MinScore),
					Title = GetGeneralTitle(4)
				};
			}
			else
			{
				// 1-3 star
				var starDelta = starNumber - 1;

				// Example: 1700000 gives step (210000 / 100000) + 1 = 3, so Lieutenant General at
				// level 98 with band 1690000 to 1790000.
				playerRank = new Rank()
				{
					Level = playerRank.Level + starDelta,
					MinScore = starDelta * GeneralPrestiageScoreInterval + playerRank.MinScore,
					MaxScore = (starDelta + 1) * GeneralPrestiageScoreInterval + playerRank.MinScore,
					Title = GetGeneralTitle(starNumber)
				};
			}

			return playerRank;
		}

		private static string GetGeneralTitle(int generalStars)
		{
			return generalStars switch
			{
				1 => "Brigadier General",
				2 => "Major General",
				3 => "Lieutenant General",
				4 => "General",
				5 => "General of talroDor",
				_ => "Unknown General"
			};
		}
	}
}
