/*
 * Defines the EndOfDays master achievement with a score of 50, using one type for every session
 * mode and a null parent type, as MasterAlamo does.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    public class MasterEndOfDays : MasterAchievement
    {
        public MasterEndOfDays(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)Achievements.MasterEndOfDays, AchievementCategoryType.EndOfDays, DisplayResources.EndOfDaysMasterDescription, 50, null, subAchievements, sessionMode)
        {
        }
    }
}
