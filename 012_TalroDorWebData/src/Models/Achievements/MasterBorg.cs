using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	/// <summary>
	/// Borg mastery. The session mode selects both its own type and its parent: tactical feeds
	/// Master, and family feeds DraveZoMaster.
	/// </summary>
	public class MasterBorg : MasterAchievement
	{
		public MasterBorg(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(
			sessionMode == SessionMode.Tactical ? AchievementType.RoboticsMastery : AchievementType.CyberneticsMastery,
			 AchievementCategoryType.MasterBorg, DisplayResources.MasterBorgDescription, 50,
			sessionMode == SessionMode.Tactical ? AchievementType.Master : AchievementType.DraveZoMaster,
			subAchievements, sessionMode)
		{
		}
	}
}
