using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// One type for all modes, with MasterTalroDor as its fixed parent; the description resource is
    /// named in the plural.
    /// </summary>
    public class MasterMedic : MasterAchievement
    {
        public MasterMedic(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)Achievements.MasterMedic, AchievementCategoryType.Medic, DisplayResources.MasterMedicsDescription, 50, (AchievementType)Achievements.MasterTalroDor, subAchievements, sessionMode)
        {
        }
    }
}
