/*
 * Specializes StandardAchievement for a sequence of MatchPlayer records, so subclasses evaluate a
 * condition across many matches at once rather than one. It adds no state and passes every
 * constructor argument straight to the base.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using System.Collections.Generic;

    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;

    public abstract class MatchPlayerCollectionAchievement : StandardAchievement<IEnumerable<MatchPlayer>>
    {
        protected MatchPlayerCollectionAchievement(
            AchievementType type, 
            AchievementCategoryType category, 
            string description, 
            int score,
            AchievementType? parentType, 
            SessionMode sessionMode)
            : base(type, category, description, score, parentType, sessionMode)
        {
        }
    }
}
