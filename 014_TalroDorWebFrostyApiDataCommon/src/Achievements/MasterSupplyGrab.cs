/*
 * Defines the SupplyGrab master with a score of 50, whose completion MasterAchievement judges from
 * the supplied sub-achievements.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// Online this becomes the HungerGames master, with its own type, category and description, and
    /// it rolls up into MasterDraveZo.
    /// </summary>
    public class MasterSupplyGrab : MasterAchievement
    {
        /// <summary>
        /// The four SinglePlayer tests must stay in step. SinglePlayer yields the SupplyGrab values
        /// under MasterTalroDor, and any other session mode yields the HungerGames type, category
        /// and description under MasterDraveZo.
        /// </summary>
        public MasterSupplyGrab(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterSupplyGrab : (AchievementType)Achievements.MasterHungerGames,
                sessionMode == SessionMode.SinglePlayer ? AchievementCategoryType.SupplyGrab : AchievementCategoryType.HungerGames,
                sessionMode == SessionMode.SinglePlayer ? DisplayResources.MasterSupplyGrabDescription : DisplayResources.MasterHungerGamesDescription,
                50,
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterTalroDor : (AchievementType)Achievements.MasterDraveZo,
                subAchievements,
                sessionMode)
        {
        }
    }
}
