using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// Same type in every mode, with no parent master, so it never feeds into MasterTalroDor.
    /// </summary>
    public class MasterJailBreak : MasterAchievement
    {
        public MasterJailBreak(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)Achievements.MasterJailBreak, AchievementCategoryType.JailBreak, DisplayResources.MasterJailBreakDescription, 50, null, subAchievements, sessionMode)
        {
        }
    }
}
