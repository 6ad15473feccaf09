/*
 * Domestic threat mastery: a 50-point master achievement over the supplied sub-achievements, with
 * a fixed type and the Master parent whatever the session mode.
 */
using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class MasterDomesticThreat : MasterAchievement
	{
		public MasterDomesticThreat(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(AchievementType.DomesticThreatMastery, AchievementCategoryType.DomesticThreatMastery,
				DisplayResources.MasterDomesticThreatDescription, 50, AchievementType.Master, subAchievements, sessionMode)
		{
		}
	}
}
