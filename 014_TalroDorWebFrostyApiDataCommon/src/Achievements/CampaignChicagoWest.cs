/*
 * Defines the ChicagoWest campaign achievement from a fixed facility Guid, its description
 * resource and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignChicagoWest : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("55d7b3a3-cbcf-4c48-bd1a-026f63991f0e");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignChicagoWest(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteChicagoWestAsSpecialists : AchievementType.CampaignCompleteChicagoWestAsRookies, DisplayResources.CampaignChicagoWestDescription, FacilityId, sessionMode)
        {
        }
    }
}
