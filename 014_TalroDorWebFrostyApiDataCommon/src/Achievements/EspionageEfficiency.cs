/*
 * Grants an Espionage achievement to a winning player whose kills reach at least four times their
 * deaths in an Espionage match.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EspionageEfficiency : MatchPlayerAchievementBase
	{
		public EspionageEfficiency(SessionMode sessionMode) : base(sessionMode == SessionMode.Campaign ? AchievementType.EspionageEfficiency : AchievementType.MultiplayerEspionageEfficiency, AchievementCategoryType.Espionage, DisplayResources.EspionageEfficiencyDescription, 10, sessionMode == SessionMode.Campaign ? AchievementType.EspionageAchievements : AchievementType.MultiplayerEspionageAchievements, sessionMode)
		{
		}

		/// <summary>
		/// Integer division truncates, so 9 kills over 2 deaths gives 4 and passes, while 7 over 2
		/// gives 3 and fails. With no deaths, the kill count itself must reach 4.
		/// </summary>
		public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
		{
			// 4 to 1 ratio
			return gameMode == GameModeType.Espionage && matchPlayer.Winner && ( matchPlayer.Deaths == 0 ? matchPlayer.Kills : matchPlayer.Kills / matchPlayer.Deaths) >= 4;
		}
	}
}
