/*
 * Safe cracker mastery: a 50-point master achievement over the supplied sub-achievements, with a
 * fixed type and category and the Master parent in every session mode.
 */
using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class MasterSafeCracker : MasterAchievement
	{
		public MasterSafeCracker(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(AchievementType.SafeCrackerMastery, AchievementCategoryType.SafeCrackerMastery,
				DisplayResources.MasterSafeCrackerDescription, 50, AchievementType.Master, subAchievements, sessionMode)
		{
		}
	}
}
