/*
 * Base for event-category reservation achievements worth the standard score with no parent. Each
 * subclass supplies one facility id, and a reservation completes the achievement exactly when its
 * FacilityId matches that id; the session date is not checked.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public abstract class BaseCampaignAchievement : ReservationAchievement
    {
        private readonly Guid _facilityId;

        protected BaseCampaignAchievement(AchievementType type, string description, Guid facilityId, SessionMode sessionMode)
            : base(type, AchievementCategoryType.Event, description, StandardScore, default(AchievementType?), sessionMode)
        {
            _facilityId = facilityId;
        }

        public override bool CheckComplete(ReservationAchievementTransportModel value, GameModeType gameMode)
        {
            return value.FacilityId == _facilityId;
        }
    }
}
