/*
 * Medic mastery: a 50-point master over the supplied sub-achievements, always parented to Master
 * and not switched by session mode; its text comes from MasterMedicsDescription.
 */
using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class MasterMedic : MasterAchievement
	{
		public MasterMedic(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(AchievementType.MedicMastery, AchievementCategoryType.MedicMastery,
				DisplayResources.MasterMedicsDescription, 50, AchievementType.Master, subAchievements, sessionMode)
		{
		}
	}
}
