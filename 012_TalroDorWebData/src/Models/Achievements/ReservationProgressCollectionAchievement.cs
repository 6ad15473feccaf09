/*
 * Narrows ProgressCollectionAchievement to work on a sequence of
 * ReservationAchievementTransportModel records. It adds no members, so the checking and progress
 * rules come from the base and from concrete subclasses.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data.Models.Achievements
{
    public abstract class ReservationProgressCollectionAchievement : ProgressCollectionAchievement<IEnumerable<ReservationAchievementTransportModel>>
    {
        /// <summary>
        /// Forwards every argument unchanged to the base, including the minValue and maxValue pair.
        /// </summary>
        protected ReservationProgressCollectionAchievement(AchievementType type, AchievementCategoryType category, string description,
            int score, AchievementType? parentType, int minValue, int maxValue, SessionMode sessionMode)
            : base(type, category, description, score, parentType, minValue, maxValue, sessionMode)
        { }
    }
}
