using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// The session mode picks both the type and the parent; online completions feed
    /// MasterDraveZo.
    /// </summary>
    public class MasterSwat : MasterAchievement
    {
        public MasterSwat(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)(sessionMode == SessionMode.SinglePlayer ? Achievements.MasterSwat : Achievements.MasterSwatOnline), AchievementCategoryType.Swat, DisplayResources.MasterSwatDescription, 50, sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterTalroDor : (AchievementType)Achievements.MasterDraveZo, subAchievements, sessionMode)
        {
        }
    }
}
