/*
 * Groups Sniper achievements under one master achievement, forwarding its sub-achievements to
 * MasterAchievement.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class MasterSniper : MasterAchievement
    {
        /// <summary>
        /// Passes 50, and passes AchievementType.None where MasterInfected passes null.
        /// </summary>
        public MasterSniper(IEnumerable<IAchievement> subAchievements, Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.MasterSniper, Common.Enums.AchievementCategoryType.Sniper, DisplayResources.MasterSniperDescription, 50, Common.Enums.AchievementType.None, subAchievements, sessionMode)
        {
        }
    }
}
