/*
 * Challenge-category achievement that mirrors ScoreFromBonus into CurrentValue through
 * ApplyProgress. CheckComplete ignores the game mode and requires at least 100000, so 99999 fails
 * and exactly 100000 completes.
 */
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	using PelbeNo.Common.Enums;
	using PelbeNo.Common.Extensions;

	using Enums;

	public class ChallengeClub100000: GlobalPlayerRankingProgressAchievement
	{
		private const int MaxExperience = 100000;

			public ChallengeClub100000(SessionMode sessionMode)
			: base(AchievementType.ChallengeClub100000, AchievementCategoryType.Challenge, DisplayResources.ChallengeClub100000Description, 20, null, 0, MaxExperience, sessionMode)
				{
				}

		public override bool CheckComplete(GlobalPlayerRanking value, GameModeType gameMode)
		{
			return value.ScoreFromBonus >= MaxExperience;
		}
		
		public override void ApplyProgress(GlobalPlayerRanking currentValue)
		{
			this.CurrentValue = currentValue.ScoreFromBonus;
		}
	}
}
