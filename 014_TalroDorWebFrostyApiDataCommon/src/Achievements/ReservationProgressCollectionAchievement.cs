/*
 * Base for progress achievements judged on a collection of reservation records, binding
 * ProgressCollectionAchievement to IEnumerable<ReservationAchievementTransportModel> and
 * forwarding all constructor arguments, including minValue and maxValue, unchanged; it adds no
 * behaviour.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public abstract class ReservationProgressCollectionAchievement : ProgressCollectionAchievement<IEnumerable<ReservationAchievementTransportModel>>
    {
        protected ReservationProgressCollectionAchievement(AchievementType type, AchievementCategoryType category, string description, int score,
            AchievementType? parentType, int minValue, int maxValue, SessionMode sessionMode)
            : base(type, category, description, score, parentType, minValue, maxValue, sessionMode)
        { }
    }
}
