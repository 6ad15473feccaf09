/*
 * Awards the End of Days MVP achievement for a top-player finish in an End of Days match. The type
 * and group are fixed, and the session mode is passed through to the base unchanged.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EndOfDaysMvp : MatchPlayerAchievementBase
	{
		public EndOfDaysMvp(SessionMode sessionMode) : base(AchievementType.EndOfDaysMvp, AchievementCategoryType.EndOfDays, DisplayResources.EndOfDaysMvpDescription, 10, AchievementType.EndOfDaysModes, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
		{
			return gameMode == GameModeType.EndOfDays && value.TopPlayerFinish;
		}
	}
}
