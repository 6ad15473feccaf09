/*
 * Grants the Domination victory achievement for any Domination match the player's team won. The
 * session mode chooses the campaign or multiplayer type and group.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class DominationVictory : MatchPlayerAchievementBase
	{
		public DominationVictory(SessionMode sessionMode) : base(sessionMode == SessionMode.Campaign ? AchievementType.DominationVictory : AchievementType.MultiplayerDominationVictory, AchievementCategoryType.Domination, DisplayResources.DominationVictoryDescription, 10, sessionMode == SessionMode.Campaign ? AchievementType.DominationType : AchievementType.MultiplayerDominationType, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
		{
			// Any other game mode returns false whatever the match result.
			if (gameMode != GameModeType.Domination) return false;
			return matchPlayer.Winner;
		}
	}
}
