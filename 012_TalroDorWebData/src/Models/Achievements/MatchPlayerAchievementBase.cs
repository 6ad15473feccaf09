/*
 * Fixes StandardAchievement's generic input to a single MatchPlayer, so subclasses judge one
 * player's result in one match. The constructor forwards every argument unchanged.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;

    public abstract class MatchPlayerAchievementBase : StandardAchievement<MatchPlayer>
    {
        protected MatchPlayerAchievementBase(AchievementType type, AchievementCategoryType category, string description, int score,
            AchievementType? parentType, SessionMode sessionMode)
            : base(type, category, description, score, parentType, sessionMode)
        {
        }
    }
}
