/*
 * Challenge-category achievement that follows a ranking's ScoreFromBonus, with 0 and MaxExperience
 * handed to the base. ApplyProgress copies the total into CurrentValue. CheckComplete ignores the
 * game mode and passes at 10000 or more: 9999 fails and 10000 completes.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
	using PelbeNo.Common.Enums;
	using PelbeNo.Common.Extensions;

	using Enums;

	using PelbeNo.Common.Languages;

	public class ChallengeClub10000: GlobalPlayerRankingProgressAchievement
	{
		private const int MaxExperience = 10000;

			public ChallengeClub10000(SessionMode sessionMode)
				: base(AchievementType.ChallengeClub10000, AchievementCategoryType.Challenge, global::PelbeNo.Common.Languages.DisplayResources.ChallengeClub10000Description, 20, null, 0, MaxExperience, sessionMode)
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
