/*
 * Awards an End of Days achievement for any won End of Days match. The type and group are fixed,
 * and the session mode is passed to the base unchanged.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EndOfDaysVictory : MatchPlayerAchievementBase
	{
		public EndOfDaysVictory(SessionMode sessionMode) : base(AchievementType.EndOfDaysVictory, AchievementCategoryType.EndOfDays, DisplayResources.EndOfDaysVictoryDescription, 10, AchievementType.EndOfDaysModes, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
		{
			return GameModeType.EndOfDays.Equals(gameMode) && value.Winner;
		}
	}
}
