/*
 * Base for achievements judged on a player's whole set of matches. It binds StandardAchievement's
 * evaluated value to a sequence of MatchPlayerTransportModel, so CheckComplete in subclasses sees
 * every match at once.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Collections.Generic;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;

    public abstract class MatchPlayerCollectionAchievement : StandardAchievement<IEnumerable<MatchPlayerTransportModel>>
    {
        protected MatchPlayerCollectionAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, SessionMode sessionMode)
            : base(type, category, description, score, parentType, sessionMode)
        {
        }
    }
}
