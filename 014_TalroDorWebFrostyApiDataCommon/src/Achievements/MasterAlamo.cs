/*
 * Defines the Alamo master achievement with a score of 50, one type in both session modes and a
 * null parent type, unlike the masters that name MasterTalroDor.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    public class MasterAlamo : MasterAchievement
    {
        public MasterAlamo(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)Achievements.MasterAlamo, AchievementCategoryType.Alamo, DisplayResources.MasterAlamoDescription, 50, null, subAchievements, sessionMode)
        {
        }
    }
}
