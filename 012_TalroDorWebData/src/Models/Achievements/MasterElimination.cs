using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	/// <summary>
	/// Elimination mastery. Tactical uses HomeTeamEliminationMastery under Master, and family uses
	/// EliminationMastery under DraveZoMaster. The category is the same for both.
	/// </summary>
	public class MasterElimination : MasterAchievement
	{
		public MasterElimination(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(
				sessionMode == SessionMode.Tactical ? AchievementType.HomeTeamEliminationMastery
					: AchievementType.EliminationMastery, AchievementCategoryType.EliminationMastery, DisplayResources.MasterEliminationDescription, 50,
				sessionMode == SessionMode.Tactical ? AchievementType.Master : AchievementType.DraveZoMaster, subAchievements, sessionMode)
		{
		}
	}
}
