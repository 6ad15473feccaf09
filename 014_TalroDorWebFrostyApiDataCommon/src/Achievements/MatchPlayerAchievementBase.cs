/*
 * Base for achievements judged on a single match player. It binds StandardAchievement's evaluated
 * value to MatchPlayerTransportModel and forwards every constructor argument unchanged.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;

    public abstract class MatchPlayerAchievementBase : StandardAchievement<MatchPlayerTransportModel>
    {
        protected MatchPlayerAchievementBase(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, SessionMode sessionMode)
            : base(type, category, description, score, parentType, sessionMode)
        {
        }
    }
}
