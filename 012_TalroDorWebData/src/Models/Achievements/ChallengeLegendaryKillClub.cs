/*
 * Challenge-category progress achievement based on KillsAsLegendary. ApplyProgress copies the
 * ranking's count into CurrentValue. CheckComplete passes once the count reaches 1000, so 999
 * fails and 1000 passes, whatever the game mode.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
	using PelbeNo.Common.Enums;

	using Enums;

	using PelbeNo.Common.Extensions;
	using PelbeNo.Common.Languages;

	public class ChallengeLegendaryKillClub : GlobalPlayerRankingProgressAchievement
	{
		private const int MaxKills = 1000;

		public ChallengeLegendaryKillClub(SessionMode sessionMode)
			: base(AchievementType.ChallengeLegendaryKillClub, AchievementCategoryType.Challenge, DisplayResources.ChallengeLegendaryKillClubDescription, 20, null, 0, MaxKills, sessionMode)
		{
		}

		public override bool CheckComplete(GlobalPlayerRanking value, GameModeType gameMode)
		{
			return value.KillsAsLegendary >= MaxKills;
		}

		public override void ApplyProgress(GlobalPlayerRanking currentValue)
		{
			this.CurrentValue = currentValue.KillsAsLegendary;
		}
	}
}
