/*
 * Defines the TeamDeathmatch master with a score of 50; MasterAchievement judges completion by
 * matching completed types against the supplied sub-achievements.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// Online switches the type and description to TeamCombat but keeps the TeamDeathMatch
    /// category, and sets the parent to MasterDraveZo.
    /// </summary>
    public class MasterTeamDeathmatch : MasterAchievement
    {
        /// <summary>
        /// The category is the only argument without a session-mode test, so both modes share
        /// TeamDeathMatch. SinglePlayer and any other value each choose their own type, description
        /// and parent.
        /// </summary>
        public MasterTeamDeathmatch(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterTeamDeathmatch : (AchievementType)Achievements.MasterTeamCombat,
                AchievementCategoryType.TeamDeathMatch,
                sessionMode == SessionMode.SinglePlayer ? DisplayResources.MasterTeamDeathmatchDescription : DisplayResources.MasterTeamCombatDescription,
                50,
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterTalroDor : (AchievementType)Achievements.MasterDraveZo,
                subAchievements,
                sessionMode)
        {
        }
    }
}
