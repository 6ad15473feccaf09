using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// Uses one type in all modes; the parent is always MasterTalroDor regardless of session mode.
    /// </summary>
    public class MasterDomesticThreat : MasterAchievement
    {
        public MasterDomesticThreat(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)Achievements.MasterDomesticThreat, AchievementCategoryType.DomesticThreat, DisplayResources.MasterDomesticThreatDescription, 50, (AchievementType)Achievements.MasterTalroDor, subAchievements, sessionMode)
        {
        }
    }
}
