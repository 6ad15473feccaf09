/*
 * Master achievement in the Chasing category, worth 20, with no parent type, built over the
 * supplied sub-achievements. Tactical session mode selects the General type and any other mode
 * selects the School type.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class GeneralLikeABoss : MasterAchievement
    {
        public GeneralLikeABoss(SessionMode sessionMode, IEnumerable<IAchievement> subAchievements) : base(sessionMode == SessionMode.Tactical ? AchievementType.GeneralLikeABoss : AchievementType.SchoolLikeABoss, AchievementCategoryType.Chasing, DisplayResources.GeneralLikeABossDescription, 20,
            new AchievementType?(), subAchievements, sessionMode)
        {
        }
    }
}
