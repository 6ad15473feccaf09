/*
 * Alamo mastery: a 50-point master achievement over the given sub-achievements, with no parent and
 * the same type in every session mode.
 */
using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class MasterAlamo : MasterAchievement
	{
		public MasterAlamo(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(AchievementType.AlamoMastery, AchievementCategoryType.AlamoMastery,
				DisplayResources.MasterAlamoDescription, 50, null, subAchievements, sessionMode) { }
	}
}
