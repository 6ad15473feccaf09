/*
 * Groups Recon achievements under one master achievement, handing the sub-achievement list
 * straight to MasterAchievement.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class MasterRecon : MasterAchievement
    {
        #region Constructor
        /// <summary>
        /// Passes 50, and passes AchievementType.None in the slot where MasterInfected and
        /// MasterJailBreak pass null.
        /// </summary>
        public MasterRecon(IEnumerable<IAchievement> subAchievements, Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.MasterRecon, Common.Enums.AchievementCategoryType.Recon, DisplayResources.MasterReconDescription, 50, Common.Enums.AchievementType.None, subAchievements, sessionMode)
        {
        }
        #endregion Constructor
    }
}
