/*
 * Base for achievements completed by finishing a set of sub-achievements: the list is copied at
 * construction and CheckComplete compares it with the completed achievement types.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public abstract class MasterAchievement : StandardAchievement<IEnumerable<AchievementType>>, IMasterAchievement
    {
        protected MasterAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(type, category, description, score, parentType, sessionMode)
        {
            // ToList copies the sequence once, so later changes to the source do not reach
            // SubAchievements; a null source throws.
            SubAchievements = subAchievements.ToList();
        }

        public List<IAchievement> SubAchievements { get; set; }

        public override bool CheckComplete(IEnumerable<AchievementType> completedAchievementTypes, GameModeType gameMode)
        {
            // For each sub-achievement it counts completed entries of the same type, then sums;
            // e.g. subs A, B, C against completed A, A, B give 2 + 1 + 0 = 3, which reaches 3 and
            // passes.
            return
                SubAchievements.Sum(subAchievement => completedAchievementTypes.Count(completedAchievementType => Equals(subAchievement.Type, completedAchievementType))) >=
                SubAchievements.Count;
        }

        public void ApplyProgress(IEnumerable<AchievementType> completedAchievements)
        {
        }
    }
}
