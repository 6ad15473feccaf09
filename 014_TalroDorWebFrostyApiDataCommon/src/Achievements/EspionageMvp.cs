/*
 * Awards the Espionage MVP achievement for a top-player finish in an Espionage match. The session
 * mode chooses the campaign or multiplayer type and group.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EspionageMvp : MatchPlayerAchievementBase
	{
		public EspionageMvp(SessionMode sessionMode) : base(sessionMode == SessionMode.Campaign ? AchievementType.EspionageMvp : AchievementType.MultiplayerEspionageMvp, AchievementCategoryType.Espionage, DisplayResources.EspionageMvpDescription, 10, sessionMode == SessionMode.Campaign ? AchievementType.EspionageAchievements : AchievementType.MultiplayerEspionageAchievements, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
		{
			// Winning is not required, only a top finish in Espionage.
			return gameMode == GameModeType.Espionage && value.TopPlayerFinish;
		}
	}
}
