/*
 * Black Hawk mastery: a 50-point master over the given sub-achievements, parented to Master in
 * every session mode, since neither its type nor its parent depends on sessionMode.
 */
using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class MasterBlackHawkDown : MasterAchievement
	{
		public MasterBlackHawkDown(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(AchievementType.BlackHawkMastery, AchievementCategoryType.BlackHawkMastery,
				DisplayResources.MasterBlackHawkDownDescription, 50, AchievementType.Master, subAchievements, sessionMode)
		{
		}
	}
}
