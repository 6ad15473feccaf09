/*
 * Per-match Challenge achievement for veteran players. It completes when at least 10 of the
 * player's kills fall within a 60-second window that starts at one of those kills.
 */
using System;
using System.Linq;

namespace TalroDor.Web.Data.Models.Achievements
{
	using PelbeNo.Common.Enums;

	using Enums;

	using PelbeNo.Common.Extensions;

	using PelbeNo.Common.Languages;

	public class ChallengeDueProcessWithABullet : MatchPlayerAchievementBase
	{
		#region Constants

		private const int MinimumKills = 10;
		private const int KillDurationInSeconds = 60;

		#endregion

		#region Constructors and Destructors

		public ChallengeDueProcessWithABullet(SessionMode sessionMode)
			: base(AchievementType.ChallengeDueProcessWithABullet, AchievementCategoryType.Challenge, DisplayResources.ChallengeDueProcessWithABulletDescription, 20, null, sessionMode)
		{
		}

		#endregion

		#region Public Methods and Operators

		public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
		{
			if (!matchPlayer.DifficultyFlag.IsVeteran())
			{
				return false;
			}

			// Fewer than 10 recorded kills can never fill a window, so the hit list is never
			// queried.
			if (matchPlayer.Kills < MinimumKills)
			{
				return false;
			}

			// Starts at the match's Kills total and drops by one for each start kill tried. Once
			// it falls below 10, the loop stops instead of testing later starts.
			var killCountRemainingPossibleMaxKillsInWindow = matchPlayer.Kills;

			// Keeps only hits where this player was the shooter and the target was killed, sorted
			// by time.
			var killsAscending = matchPlayer.MatchEventHits.Where(x => x.ShooterMatchPlayerId == matchPlayer.PlayerId && x.WasKilled)
												.OrderBy(x => x.SecondsFromStart)
												.ToList();

			foreach (var kill in killsAscending)
			{
				var firstKillSecondsFromStart = kill.SecondsFromStart;
				var maxKillEndSeconds = firstKillSecondsFromStart + KillDurationInSeconds;

				// The window is inclusive at both ends: a first kill at 30 s covers 30 through 90
				// s, and 10 kills in that range complete the achievement.
				if (killsAscending.Count(x => x.SecondsFromStart <= maxKillEndSeconds && x.SecondsFromStart >= firstKillSecondsFromStart) >= MinimumKills)
				{
					return true;
				}

				if (--killCountRemainingPossibleMaxKillsInWindow < MinimumKills)
				{
					break;
				}
			}

			return false;
		}
		#endregion
	}
}
