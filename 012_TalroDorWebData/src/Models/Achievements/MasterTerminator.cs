/*
 * Groups Terminator-category achievements under one master achievement, handing the
 * sub-achievement list straight to MasterAchievement.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class MasterTerminator : MasterAchievement
    {
        #region Constructor
        /// <summary>
        /// Passes 50, and passes null in the slot where MasterRecon and MasterSniper pass
        /// AchievementType.None.
        /// </summary>
        public MasterTerminator(IEnumerable<IAchievement> subAchievements, Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.MasterTerminator, Common.Enums.AchievementCategoryType.Terminator, DisplayResources.MasterTerminatorDescription, 50, null, subAchievements, sessionMode)
        {
        }
        #endregion Constructor
    }
}
