using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    /// <summary>
    /// In online play this becomes the SchoolBell master, with its own type, category and
    /// description, and it rolls up into MasterDraveZo.
    /// </summary>
    public class MasterHellsBells : MasterAchievement
    {
        public MasterHellsBells(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterHellsBells : (AchievementType)Achievements.MasterSchoolBell,
                sessionMode == SessionMode.SinglePlayer ? AchievementCategoryType.HellsBells : AchievementCategoryType.SchoolBell,
                sessionMode == SessionMode.SinglePlayer ? DisplayResources.MasterHellsBellsDescription : DisplayResources.MasterSchoolBellDescription,
                50,
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.MasterTalroDor : (AchievementType)Achievements.MasterDraveZo,
                subAchievements,
                sessionMode)
        {
        }
    }
}
