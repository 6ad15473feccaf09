/*
 * Base for progress achievements measured on a single match player. It binds ProgressAchievement
 * to MatchPlayerTransportModel and forwards the minimum and maximum progress values with the other
 * arguments unchanged.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;

    public abstract class MatchPlayerProgressAchievement : ProgressAchievement<MatchPlayerTransportModel>
    {
        protected MatchPlayerProgressAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, int minValue, int maxValue, SessionMode sessionMode)
            : base(type, category, description, score, parentType, minValue, maxValue, sessionMode)
        {
        }
    }
}
