/*
 * Abstract base that ties ProgressAchievement to GlobalPlayerRanking input. It only passes type,
 * category, description, score, parent type, the minimum and maximum progress values and the
 * session mode to the base class.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public abstract class GlobalPlayerRankingProgressAchievement : ProgressAchievement<GlobalPlayerRanking>
    {
        protected GlobalPlayerRankingProgressAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, int minValue, int maxValue, SessionMode sessionMode) : base(type, category, description, score, parentType, minValue, maxValue, sessionMode)
        {
        }
    }
}
