/*
 * Defines the Platoon master achievement with a score of 50, one type for every session mode and a
 * null parent type, like MasterRush and MasterEndOfDays.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    public class MasterPlatoon : MasterAchievement
    {
        public MasterPlatoon(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)Achievements.MasterPlatoon, AchievementCategoryType.Platoon, DisplayResources.PlatoonMasterDescription, 50, null, subAchievements, sessionMode)
        {
        }
    }
}
