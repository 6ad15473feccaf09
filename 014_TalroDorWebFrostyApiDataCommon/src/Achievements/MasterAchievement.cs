/*
 * Base for master achievements, judged from a list of already completed achievement types passed
 * to CheckComplete. Derived classes only choose the constructor values. The subAchievements
 * sequence is copied into a new list when the object is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public abstract class MasterAchievement : StandardAchievement<IEnumerable<AchievementType>>, IMasterAchievement
    {
        protected MasterAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(type, category, description, score, parentType, sessionMode)
        {
            this.SubAchievements = subAchievements.ToList();
        }

        public List<IAchievement> SubAchievements { get; set; }

        public override bool CheckComplete(IEnumerable<AchievementType> completedAchievementTypes, GameModeType gameMode)
        {
            // Each sub-achievement adds how often its type occurs in the input. With subs A and B
            // and completed types [A, B, X], the sum is 2, which meets the count of 2.
            var achievementCount = this.SubAchievements.Sum(subAchievement => completedAchievementTypes.Count(completedAchievementType => subAchievement.Type == completedAchievementType));
            return achievementCount >= this.SubAchievements.Count;
        }

        public void ApplyProgress(IEnumerable<AchievementType> completedAchievements)
        {
        }
    }
}
