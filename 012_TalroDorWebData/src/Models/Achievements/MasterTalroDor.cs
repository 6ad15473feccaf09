using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	/// <summary>
	/// Top-level master for each session mode. It has no parent and is worth 100 points instead of
	/// 50. Tactical is Master and family is DraveZoMaster.
	/// </summary>
	public class MasterTalroDor : MasterAchievement
	{
		public MasterTalroDor(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(
				sessionMode == SessionMode.Tactical ? AchievementType.Master : AchievementType.DraveZoMaster,
				AchievementCategoryType.General, sessionMode == SessionMode.Tactical ? DisplayResources.MasterTalroDorDescription
				: DisplayResources.MasterDraveZoDescription, 100, null, subAchievements, sessionMode)
		{
		}
	}
}
