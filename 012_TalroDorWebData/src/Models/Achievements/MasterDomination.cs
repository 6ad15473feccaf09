/*
 * Domination mastery, worth 50 points, built over the supplied sub-achievements. Only the type and
 * the parent follow the session mode; the DominationMaster category and the description are
 * shared, so both variants display the same text.
 */
using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	/// <summary>
	/// Domination mastery. Tactical stores HomeTeamDominationMastery under Master, and family
	/// stores SpaceInvadersMastery under DraveZoMaster.
	/// </summary>
	public class MasterDomination : MasterAchievement
	{
		public MasterDomination(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(
				sessionMode == SessionMode.Tactical ? AchievementType.HomeTeamDominationMastery
					: AchievementType.SpaceInvadersMastery, AchievementCategoryType.DominationMaster, DisplayResources.MasterDominationDescription, 50,
				sessionMode == SessionMode.Tactical ? AchievementType.Master : AchievementType.DraveZoMaster, subAchievements, sessionMode)
		{
		}
	}
}
