using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// Online play swaps to the online type and sets its parent to MasterDraveZo rather than
    /// MasterTalroDor, so online masters roll up separately.
    /// </summary>
    public class MasterBorg : MasterAchievement
    {
        public MasterBorg(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterBorg : (AchievementType)Achievements.MasterBorgOnline,
                AchievementCategoryType.Borg,
                DisplayResources.MasterBorgDescription,
                50,
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterTalroDor : (AchievementType)Achievements.MasterDraveZo,
                subAchievements,
                sessionMode)
        {
        }
    }
}
