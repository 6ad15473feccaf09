using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// The cast wraps the whole conditional, which gives the same result as the per-branch casts
    /// used elsewhere. Online play reports to MasterDraveZo.
    /// </summary>
    public class MasterEspionage : MasterAchievement
    {
        public MasterEspionage(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)(sessionMode == SessionMode.SinglePlayer ? Achievements.MasterEspionage : Achievements.MasterEspionageOnline), AchievementCategoryType.Espionage, DisplayResources.MasterEspionageDescription, 50, sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterTalroDor : (AchievementType)Achievements.MasterDraveZo, subAchievements, sessionMode)
        {
        }
    }
}
