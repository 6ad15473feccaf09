/*
 * Defines a master achievement worth 50 points whose identity depends on the session mode. A
 * Tactical session gets the supply-grab type, category and description with an Unknown parent. Any
 * other mode gets the hunger-games variants and is parented under MasterTacticalAcumen.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using System.Collections.Generic;

    using Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;
    using PelbeNo.Common.Models;

    public class MasterSupplyGrab : MasterAchievement
    {
        /// <summary>
        /// The given sub-achievements and the session mode are handed to the base unchanged.
        /// </summary>
        public MasterSupplyGrab(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Tactical ? AchievementType.MasterSupplyGrab : AchievementType.MasterHungerGames,
                sessionMode == SessionMode.Tactical ? AchievementCategoryType.MasterSupplyGrab : AchievementCategoryType.MasterHungerGames,
                sessionMode == SessionMode.Tactical ? DisplayResources.MasterSupplyGrabDescription :  DisplayResources.MasterHungerGamesDescription,
                50,
                sessionMode == SessionMode.Tactical ? AchievementType.Unknown : AchievementType.MasterTacticalAcumen,
                subAchievements,
                sessionMode)
        {
        }
    }
}
