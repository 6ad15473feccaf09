using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	/// <summary>
	/// Military intelligence mastery. In family mode it switches type, category and description to
	/// the missing homework variant under DraveZoMaster.
	/// </summary>
	public class MasterMilitaryIntelligence : MasterAchievement
	{
		public MasterMilitaryIntelligence(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(
				sessionMode == SessionMode.Tactical ? AchievementType.CyberneticsMilitaryIntelMastery
					: AchievementType.HomeworkMastery, sessionMode == SessionMode.Tactical ? AchievementCategoryType.MilitaryIntelMastery
						: AchievementCategoryType.MissingHomeworkMastery,
				sessionMode == SessionMode.Tactical ? DisplayResources.MasterMilitaryIntelDescription
					: DisplayResources.MasterMissingHomeworkDescription, 50,
				sessionMode == SessionMode.Tactical ? AchievementType.Master : AchievementType.DraveZoMaster, subAchievements, sessionMode)
		{
		}
	}
}
