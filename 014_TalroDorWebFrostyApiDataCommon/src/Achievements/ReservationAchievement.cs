/*
 * Base for achievements judged on one reservation record, fixing the StandardAchievement model
 * type to ReservationAchievementTransportModel and passing every constructor argument through
 * unchanged.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public abstract class ReservationAchievement : StandardAchievement<ReservationAchievementTransportModel>
    {
        protected ReservationAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, SessionMode sessionMode)
            : base(type, category, description, score, parentType, sessionMode)
        {}
    }
}
