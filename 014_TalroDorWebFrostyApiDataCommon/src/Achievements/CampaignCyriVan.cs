/*
 * Defines the CyriVan campaign achievement from a fixed facility Guid, its description resource
 * and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignCyriVan : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("6103ac2c-dd34-4789-998c-498c1c64227e");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other mode falls back to the
        /// Rookies type.
        /// </summary>
        public CampaignCyriVan(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteCyriVanAsSpecialists : AchievementType.CampaignCompleteCyriVanAsRookies, DisplayResources.CampaignCyriVanDescription, FacilityId, sessionMode)
        {
        }
    }
}
