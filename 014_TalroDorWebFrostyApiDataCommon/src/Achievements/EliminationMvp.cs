/*
 * Awards the Elimination MVP achievement for a top-player finish in an Elimination match. The
 * session mode chooses the campaign or multiplayer achievement type and group.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EliminationMvp : MatchPlayerAchievementBase
	{
		public EliminationMvp(SessionMode sessionMode) : base(sessionMode == SessionMode.Campaign ? AchievementType.EliminationMvp : AchievementType.MultiplayerEliminationMvp, AchievementCategoryType.Elimination, DisplayResources.EliminationMvpDescription, 10, sessionMode == SessionMode.Campaign ? AchievementType.EliminationType : AchievementType.MultiplayerEliminationType, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
		{
			// A top finish is enough and winning is not required, but the mode must be
			// Elimination.
			return gameMode == GameModeType.Elimination && value.TopPlayerFinish;
		}
	}
}
