/*
 * Challenge-category progress achievement tracking KillsFromChallengerVsChallenger, with 0 and
 * MinimumKills handed to the base. ApplyProgress mirrors the ranking's total into CurrentValue.
 * CheckComplete ignores the mode and passes from 500: 499 fails and 500 completes.
 */
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	using PelbeNo.Common.Enums;

	using Enums;

	public class ChallengeISeeDeadPeopleEverywhere : GlobalPlayerRankingProgressAchievement
	{
		private const int MinimumKills = 500;

		public ChallengeISeeDeadPeopleEverywhere(SessionMode sessionMode)
			: base(AchievementType.ChallengeISeeDeadPeopleEverywhere, AchievementCategoryType.Challenge, DisplayResources.ChallengeISeeDeadPeopleEverywhereDescription, 20, null, 0, MinimumKills, sessionMode)
		{
		}

		public override bool CheckComplete(GlobalPlayerRanking globalPlayerRanking, GameModeType gameMode)
		{
			return globalPlayerRanking.KillsFromChallengerVsChallenger >= MinimumKills;
		}

		public override void ApplyProgress(GlobalPlayerRanking globalPlayerRanking)
		{
			this.CurrentValue = globalPlayerRanking.KillsFromChallengerVsChallenger;
		}
	}
}
