using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	/// <summary>
	/// Awarded for any Elimination win.
	/// </summary>
	public class EliminationVictory : MatchPlayerAchievementBase
	{
		public EliminationVictory(SessionMode sessionMode) : base(sessionMode == SessionMode.Campaign ? AchievementType.EliminationVictory : AchievementType.MultiplayerEliminationVictory, AchievementCategoryType.Elimination, DisplayResources.EliminationVictoryDescription, 10, sessionMode == SessionMode.Campaign ? AchievementType.EliminationType : AchievementType.MultiplayerEliminationType, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
		{
			if (gameMode != GameModeType.Elimination) return false;
			return matchPlayer.Winner;
		}
	}
}
