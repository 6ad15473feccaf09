using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	/// <summary>
	/// Espionage mastery. Tactical is stored as WetwareMastery under Master, and family as
	/// EspionageMastery under DraveZoMaster.
	/// </summary>
	public class MasterEspionage : MasterAchievement
	{
		public MasterEspionage(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(
				sessionMode == SessionMode.Tactical ? AchievementType.WetwareMastery : AchievementType.EspionageMastery,
				AchievementCategoryType.EspionageMastery, DisplayResources.MasterEspionageDescription, 50,
				sessionMode == SessionMode.Tactical ? AchievementType.Master : AchievementType.DraveZoMaster, subAchievements, sessionMode)
		{
		}
	}
}
