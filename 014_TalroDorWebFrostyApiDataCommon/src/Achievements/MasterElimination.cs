/*
 * Defines the Elimination master with a score of 50; MasterAchievement decides completion from the
 * sub-achievements passed in.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// The session mode picks both the type and the parent; online completions feed
    /// MasterDraveZo rather than MasterTalroDor.
    /// </summary>
    public class MasterElimination : MasterAchievement
    {
        /// <summary>
        /// Only the type and the parent follow the session mode. Any value other than SinglePlayer
        /// gives MasterEliminationOnline under MasterDraveZo, while the category and description
        /// stay fixed.
        /// </summary>
        public MasterElimination(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterElimination : (AchievementType)Achievements.MasterEliminationOnline,
                AchievementCategoryType.Elimination,
                DisplayResources.MasterEliminationDescription,
                50,
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterTalroDor : (AchievementType)Achievements.MasterDraveZo,
                subAchievements,
                sessionMode)
        {
        }
    }
}
