/*
 * Defines the ZentaRioVZone campaign achievement so that it completes at either of two facilities:
 * the new Guid is registered with the base class, and the old one is also accepted.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignZentaRioVZone : BaseCampaignAchievement
    {
        private static readonly Guid OldFacilityId = new Guid("d8751906-df43-4227-a5fc-65734816bca9");
        private static readonly Guid NewFacilityId = new Guid("0844773d-9d4c-4827-a6a9-599f71b8e5cc");

        /// <summary>
        /// Survival picks the Specialists type, any other mode the Rookies type.
        /// </summary>
        public CampaignZentaRioVZone(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteZentaRioVZoneAsSpecialists : AchievementType.CampaignCompleteZentaRioVZoneAsRookies, DisplayResources.CampaignZentaRioVZoneDescription, NewFacilityId, sessionMode)
        {
        }

        public override bool CheckComplete(ReservationAchievementTransportModel value, GameModeType gameMode)
        {
            // Reservations at the old facility complete even when the base check, built around the
            // new Guid, rejects them.
            return base.CheckComplete(value, gameMode) || value.FacilityId == OldFacilityId;
        }
    }
}
