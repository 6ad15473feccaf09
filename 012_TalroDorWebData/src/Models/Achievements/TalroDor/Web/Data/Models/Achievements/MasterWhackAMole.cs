/*
 * Special-category master achievement worth 50 points, completed by MasterAchievement's count of
 * completed sub-achievement types; its parent type is NotApplicable rather than null.
 */
using System.Collections.Generic;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class MasterWhackAMole : MasterAchievement
    {
        public MasterWhackAMole(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode) : 
            base(AchievementType.WhackAMole, AchievementCategoryType.Special, DisplayResources.MasterWhackAmoleDescription, 50, 
            AchievementType.NotApplicable, subAchievements, sessionMode)
        {
        }
    }
}
