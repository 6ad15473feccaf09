/*
 * Juggernaut mastery, worth 50 points. Tactical mode uses RoboticsSabotageMastery under Master and
 * other modes HumanityLethalMastery under DraveZoMaster, matching the parent types given by the
 * Juggernaut achievements; category and description stay fixed.
 */
using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class MasterJuggernaut : MasterAchievement
	{
		public MasterJuggernaut(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(
				sessionMode == SessionMode.Tactical ? AchievementType.RoboticsSabotageMastery
					: AchievementType.HumanityLethalMastery, AchievementCategoryType.JuggernautMastery, DisplayResources.MasterJuggernautDescription, 50,
				sessionMode == SessionMode.Tactical ? AchievementType.Master : AchievementType.DraveZoMaster, subAchievements, sessionMode)
		{
		}
	}
}
