using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// One type for all modes; the parent is always MasterTalroDor, even in online play.
    /// </summary>
    public class MasterReaper : MasterAchievement
    {
        public MasterReaper(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)Achievements.MasterReaper, AchievementCategoryType.Reaper, DisplayResources.MasterReaperDescription, 50, (AchievementType)Achievements.MasterTalroDor, subAchievements, sessionMode)
        {
        }
    }
}
