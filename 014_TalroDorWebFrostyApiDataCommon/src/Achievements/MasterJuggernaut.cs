/*
 * Defines the Juggernaut master with a score of 50. Its type is Juggernaut or JuggernautOnline,
 * the same value the Juggernaut sub-achievements pass to their base constructors. Its parent is
 * MasterTalroDor or MasterDraveZo, chosen by session mode.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    public class MasterJuggernaut : MasterAchievement
    {
        public MasterJuggernaut(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.Juggernaut : (AchievementType)Achievements.JuggernautOnline, AchievementCategoryType.Juggernaut, DisplayResources.MasterJuggernautDescription, 50, sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterTalroDor : (AchievementType)Achievements.MasterDraveZo, subAchievements, sessionMode)
        {
        }
    }
}
