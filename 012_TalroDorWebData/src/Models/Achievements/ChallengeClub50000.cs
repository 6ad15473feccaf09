/*
 * Challenge-category achievement that tracks ScoreFromBonus. ApplyProgress stores the ranking's
 * total as CurrentValue, and CheckComplete passes at 50000 or more in any game mode: 49999 fails,
 * 50000 passes.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
	using PelbeNo.Common.Enums;
	using PelbeNo.Common.Extensions;

	using Enums;

	using PelbeNo.Common.Languages;

	public class ChallengeClub50000: GlobalPlayerRankingProgressAchievement
{
	private const int MaxExperience = 50000;

	public ChallengeClub50000(SessionMode sessionMode)
			: base(AchievementType.ChallengeClub50000, AchievementCategoryType.Challenge, DisplayResources.ChallengeClub50000Description, 20, null, 0, MaxExperience, sessionMode)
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
