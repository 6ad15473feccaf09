using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// The type and the parent both switch on session mode; online completions count towards
    /// MasterDraveZo.
    /// </summary>
    public class MasterJudgeDredd : MasterAchievement
    {
        public MasterJudgeDredd(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)(sessionMode == SessionMode.SinglePlayer ? Achievements.MasterJudgeDredd : Achievements.MasterJudgeDreddOnline), AchievementCategoryType.JudgeDredd, DisplayResources.MasterJudgeDreddDescription, 50, sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterTalroDor : (AchievementType)Achievements.MasterDraveZo, subAchievements, sessionMode)
        {
        }
    }
}
