/*
 * Builds a master achievement from a supplied set of sub-achievements, passing them and a
 * mode-dependent achievement type to MasterAchievement. The value 20 differs from the 10 that the
 * other achievements here pass in the same position.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralLikeABoss : MasterAchievement
    {
        public GeneralLikeABoss(SessionMode sessionMode, IEnumerable<IAchievement> subAchievements) 
            : base(sessionMode == SessionMode.Tag ? AchievementType.GeneralTagLikeABoss : AchievementType.GeneralLikeABoss, 
                AchievementCategoryType.General, DisplayResources.GeneralLikeABossDescription, 
                20, null, subAchievements, sessionMode)
        {
        }
    }
}
