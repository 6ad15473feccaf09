/*
 * Achievement that owns a list of sub-achievements and updates its progress from the types of
 * achievements already completed.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public interface IMasterAchievement : IAchievement
    {
        List<IAchievement> SubAchievements { get; set; }
        void ApplyProgress(IEnumerable<AchievementType> completedAchievements);
    }
}
