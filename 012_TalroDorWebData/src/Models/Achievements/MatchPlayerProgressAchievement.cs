/*
 * Specializes ProgressAchievement for a single MatchPlayer, so progress is taken from one match's
 * record. The min and max values and the other constructor arguments go to the base unchanged.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;

    public abstract class MatchPlayerProgressAchievement : ProgressAchievement<MatchPlayer>
    {
        protected MatchPlayerProgressAchievement(
            AchievementType type, 
            AchievementCategoryType category, 
            string description, 
            int score,
            AchievementType? parentType,
            int minValue,
            int maxValue,
            SessionMode sessionMode)
            : base(type, category, description, score, parentType, minValue, maxValue, sessionMode)
        {
        }
    }
}
