/*
 * An abstract base that takes a global player ranking as the input for progress achievements, and
 * passes all eight constructor arguments unchanged to ProgressAchievement.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public abstract class GlobalPlayerRankingProgressAchievement : ProgressAchievement<GlobalPlayerRankingTransportModel>
    {
        protected GlobalPlayerRankingProgressAchievement(AchievementType type, AchievementCategoryType category, string description, int score,
            AchievementType? parentType, int minValue, int maxValue, SessionMode sessionMode)
            : base(type, category, description, score, parentType, minValue, maxValue, sessionMode)
        { }
    }
}
