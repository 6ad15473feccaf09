/*
 * Groups JailBreak achievements under one master achievement, handing the sub-achievement list
 * straight to MasterAchievement.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class MasterJailBreak : MasterAchievement
    {
        #region Constructor
        /// <summary>
        /// Passes 50 where the single achievements pass 10, and null in the slot where MasterRecon
        /// passes AchievementType.None.
        /// </summary>
        public MasterJailBreak(IEnumerable<IAchievement> subAchievements, Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.MasterJailBreak, Common.Enums.AchievementCategoryType.JailBreak, DisplayResources.MasterJailBreakDescription, 50, null, subAchievements, sessionMode)
        {
        }
        #endregion Constructor
    }
}
