/*
 * Defines the BlackHawkDown master with a score of 50 and a fixed category and description; the
 * session mode is only passed through, and MasterAchievement judges completion from the supplied
 * sub-achievements.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// A single-player-only type whose parent is always MasterTalroDor, even online.
    /// </summary>
    public class MasterBlackHawkDown : MasterAchievement
    {
        public MasterBlackHawkDown(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)Achievements.MasterBlackHawkDown, AchievementCategoryType.BlackHawkDown, DisplayResources.MasterBlackHawkDownDescription, 50, (AchievementType)Achievements.MasterTalroDor, subAchievements, sessionMode)
        {
        }
    }
}
