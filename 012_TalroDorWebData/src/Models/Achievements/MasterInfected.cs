/*
 * Groups Infected achievements under one master achievement, handing the sub-achievement list
 * straight to MasterAchievement.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class MasterInfected : MasterAchievement
    {
        #region Constructor
        /// <summary>
        /// Passes 50 where the single achievements pass 10 or 20, and null in the slot where
        /// MasterRecon passes AchievementType.None.
        /// </summary>
        public MasterInfected(IEnumerable<IAchievement> subAchievements, Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.MasterInfected, Common.Enums.AchievementCategoryType.Infected, DisplayResources.MasterInfectedDescription, 50, null, subAchievements, sessionMode)
        {
        }
        #endregion Constructor
    }
}
