/*
 * Defines the Juggernaut MVP achievement, which completes when the player finishes as top player
 * in a JuggernautLethalGames match. Tactical session mode maps it to RoboticsSabotage types and
 * any other mode to HumanityLethal types, both in the JuggernautMastery category.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class JuggernautMvp : MatchPlayerAchievementBase
	{
		public JuggernautMvp(SessionMode sessionMode)
			: base(sessionMode == SessionMode.Tactical ? AchievementType.RoboticsSabotageMvp : AchievementType.HumanityLethalMvp,
				AchievementCategoryType.JuggernautMastery,
				DisplayResources.JuggernautMvpDescription, 10,
				sessionMode == SessionMode.Tactical ? AchievementType.RoboticsSabotageMastery : AchievementType.HumanityLethalMastery,
				sessionMode) { }

		public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
		{
			return gameMode == GameModeType.JuggernautLethalGames && value.TopPlayerFinish;
		}
	}
}
