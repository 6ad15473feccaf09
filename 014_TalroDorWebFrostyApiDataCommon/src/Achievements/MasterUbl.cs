/*
 * Defines two master achievements, one for the Ubl category and one for the Wam category. Each
 * passes its own type, category and description, a score of 50 and the caller's sub-achievements
 * to MasterAchievement.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Collections.Generic;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MasterUbl : MasterAchievement
    {
        /// <summary>
        /// Passes AchievementType.None as the parent, so neither master has a parent achievement.
        /// </summary>
        public MasterUbl(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(AchievementType.MasterUbl, AchievementCategoryType.Ubl, DisplayResources.MasterUblDescription, 50, AchievementType.None, subAchievements, sessionMode)
        {
        }
    }

    public class MasterWhackAMole : MasterAchievement
    {
        public MasterWhackAMole(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(AchievementType.MasterWam, AchievementCategoryType.Wam, DisplayResources.MasterWhackAmoleDescription, 50, AchievementType.None, subAchievements, sessionMode)
        {
        }
    }
}
