/*
 * Defines the TalsaZoToulouse campaign achievement from a fixed facility Guid, its description
 * resource and the session mode it is built for.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignTalsaZoToulouse : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("BED91195-E5CD-46F5-8CC9-720A1D6F1CE8");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignTalsaZoToulouse(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteTalsaZoToulouseAsSpecialists : AchievementType.CampaignCompleteTalsaZoToulouseAsRookies, DisplayResources.CampaignTalsaZoToulouseDescription, FacilityId, sessionMode)
        {
        }
    }
}
