using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// Top-level master worth 100 points with no parent; online it becomes MasterDraveZo, which
    /// the online masters name as their parent.
    /// </summary>
    public class MasterTalroDor : MasterAchievement
    {
        public MasterTalroDor(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)(sessionMode == SessionMode.SinglePlayer ? Achievements.MasterTalroDor : Achievements.MasterDraveZo), AchievementCategoryType.TalroDor, sessionMode == SessionMode.SinglePlayer ? DisplayResources.MasterTalroDorDescription : DisplayResources.MasterDraveZoDescription, 100, null, subAchievements, sessionMode)
        {
        }
    }
}
