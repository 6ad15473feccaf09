/*
 * Fixes StandardAchievement's input to a ReservationAchievementTransportModel, so subclasses judge
 * reservation data instead of match records. The constructor forwards every argument to the base
 * unchanged.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;
    using TalroDor.Web.Data.TransferModels;

    using PelbeNo.Common.Enums;

    public abstract class ReservationAchievement : StandardAchievement<ReservationAchievementTransportModel>
    {
        protected ReservationAchievement(AchievementType type, AchievementCategoryType category, string description, int score, 
            AchievementType? parentType, SessionMode sessionMode)
            : base(type, category, description, score, parentType, sessionMode)
        {
        }
    }
}
