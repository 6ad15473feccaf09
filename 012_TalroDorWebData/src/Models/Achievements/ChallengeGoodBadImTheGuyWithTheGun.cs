/*
 * Challenge achievement over a collection of match results. It completes when a veteran player
 * finished top in at least 5 matches sharing one facility session and session date. A null
 * collection is treated as incomplete.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.Models.Achievements
{
	using PelbeNo.Common.Enums;

	using Enums;

	using PelbeNo.Common.Extensions;

	using PelbeNo.Common.Languages;

	public class ChallengeGoodBadImTheGuyWithTheGun : MatchPlayerCollectionAchievement
	{
		public ChallengeGoodBadImTheGuyWithTheGun(SessionMode sessionMode)
			: base(AchievementType.ChallengeGoodBadImTheGuyWithTheGun, AchievementCategoryType.Challenge, DisplayResources.ChallengeGoodBadImTheGuyWithTheGunDescription, 10, null, sessionMode)
		{
		}

		public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
		{
			if (playerMatches == null)
			{
				return false;
			}
			// Groups by FacilitySessionId and SessionDate together, so five top finishes split 3
			// and 2 across two sessions do not count. Each entry needs MatchTeam and Match
			// present.
			var result = playerMatches.Where(p => p.TopPlayerFinish && p.DifficultyFlag.IsVeteran()).GroupBy(m => new { m.MatchTeam.Match.FacilitySessionId, m.MatchTeam.Match.SessionDate }).ToList().Any(sessionDayMvps => sessionDayMvps.Count() >= 5);
			return result;
		}
	}
}
