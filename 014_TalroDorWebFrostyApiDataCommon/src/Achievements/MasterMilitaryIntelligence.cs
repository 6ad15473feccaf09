/*
 * Defines the MilitaryIntelligence master with a score of 50; MasterAchievement judges completion
 * from the supplied sub-achievements.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// Online this becomes the MissingHomework master, with its own type, category and description,
    /// and its parent becomes MasterDraveZo.
    /// </summary>
    public class MasterMilitaryIntelligence : MasterAchievement
    {
        /// <summary>
        /// Type, category, description and parent each repeat the same SinglePlayer test, so a
        /// change to one branch must be matched in the other three. Any other session mode yields
        /// the whole MissingHomework set under MasterDraveZo.
        /// </summary>
        public MasterMilitaryIntelligence(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterMilitaryIntelligence : (AchievementType)Achievements.MasterMissingHomework,
                sessionMode == SessionMode.SinglePlayer ? AchievementCategoryType.MilitaryIntelligence : AchievementCategoryType.MissingHomework,
                sessionMode == SessionMode.SinglePlayer ? DisplayResources.MasterMilitaryIntelDescription : DisplayResources.MasterMissingHomeworkDescription,
                50,
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterTalroDor : (AchievementType)Achievements.MasterDraveZo,
                subAchievements,
                sessionMode)
        {
        }
    }
}
