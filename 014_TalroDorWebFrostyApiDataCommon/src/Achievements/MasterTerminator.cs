using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// Same type in every mode, with no parent master, so it stands outside MasterTalroDor.
    /// </summary>
    public class MasterTerminator : MasterAchievement
    {
        public MasterTerminator(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base((AchievementType)Achievements.MasterTerminator, AchievementCategoryType.Terminator, DisplayResources.MasterTerminatorDescription, 50, null, subAchievements, sessionMode)
        {
        }
    }
}
