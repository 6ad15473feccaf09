/*
 * Judge Dredd mastery, worth 50 points over the supplied sub-achievements. Tactical mode uses
 * JudgeDreddMastery under Master and other modes DarkGamesMastery under DraveZoMaster; these are
 * the parent types the Judge Dredd achievements pass.
 */
using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class MasterJudgeDredd : MasterAchievement
	{
		public MasterJudgeDredd(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
			: base(
				sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddMastery
					: AchievementType.DarkGamesMastery, AchievementCategoryType.JudgeDreddMastery, DisplayResources.MasterJudgeDreddDescription, 50,
				sessionMode == SessionMode.Tactical ? AchievementType.Master : AchievementType.DraveZoMaster, subAchievements, sessionMode)
		{
		}
	}
}
