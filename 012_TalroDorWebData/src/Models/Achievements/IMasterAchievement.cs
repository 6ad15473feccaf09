/*
 * Declares an achievement built from sub-achievements, holding a mutable list of them and a
 * progress step fed completed types.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public interface IMasterAchievement : IAchievement
    {
        List<IAchievement> SubAchievements { get; set; }

        void ApplyProgress(IEnumerable<AchievementType> completedAchievements);
    }
}
