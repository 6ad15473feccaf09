/*
 * Reaper mastery: a 50-point master achievement of type MasterReaper over the supplied
 * sub-achievements, parented to Master in every session mode.
 */
using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class MasterReaper : MasterAchievement
	{
		public MasterReaper(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(AchievementType.MasterReaper, AchievementCategoryType.ReaperMastery,
				DisplayResources.MasterReaperDescription, 50, AchievementType.Master, subAchievements, sessionMode)
		{
		}
	}
}
