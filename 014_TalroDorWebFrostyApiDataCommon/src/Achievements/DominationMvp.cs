/*
 * Awards the Domination MVP achievement when the player finished as top player. The session mode
 * picks the campaign or multiplayer achievement type and group that go to the base.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class DominationMvp : MatchPlayerAchievementBase
	{
		public DominationMvp(SessionMode sessionMode) : base(sessionMode == SessionMode.Campaign ? AchievementType.DominationMvp : AchievementType.MultiplayerDominationMvp, AchievementCategoryType.Domination, DisplayResources.DominationMvpDescription, 10, sessionMode == SessionMode.Campaign ? AchievementType.DominationType : AchievementType.MultiplayerDominationType, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
		{
			// Both conditions must hold, so a top finish in any other game mode returns false.
			return gameMode == GameModeType.Domination && value.TopPlayerFinish;
		}
	}
}
