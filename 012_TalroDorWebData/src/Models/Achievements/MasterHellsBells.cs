using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	/// <summary>
	/// Bells mastery. The session mode switches the type, the category and the description
	/// together, so the family variant is shown as school bells under DraveZoMaster.
	/// </summary>
	public class MasterHellsBells : MasterAchievement
	{
		public MasterHellsBells(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(
				sessionMode == SessionMode.Tactical ? AchievementType.HomeTeamBellMastery : AchievementType.SchoolBellMastery,
				sessionMode == SessionMode.Tactical ? AchievementCategoryType.HellsBells : AchievementCategoryType.SchoolBells,
				sessionMode == SessionMode.Tactical ? DisplayResources.MasterHellsBellsDescription
					: DisplayResources.MasterSchoolBellDescription, 50,
				sessionMode == SessionMode.Tactical ? AchievementType.Master : AchievementType.DraveZoMaster, subAchievements, sessionMode)
		{
		}
	}
}
