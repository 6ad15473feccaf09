using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// One type for all modes; the parent is always MasterTalroDor, even in online play.
    /// </summary>
    public class MasterRecon : MasterAchievement
    {
        public MasterRecon(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)Achievements.MasterRecon, AchievementCategoryType.Recon, DisplayResources.MasterReconDescription, 50, (AchievementType)Achievements.MasterTalroDor, subAchievements, sessionMode)
        {
        }
    }
}
