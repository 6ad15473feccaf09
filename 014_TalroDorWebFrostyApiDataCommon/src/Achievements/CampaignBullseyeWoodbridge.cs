/*
 * Defines the BullseyeWoodbridge campaign achievement from a fixed facility Guid, its description
 * resource and the session mode it is built for.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignBullseyeWoodbridge : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("c463a8f0-f4ae-43ef-8cec-89c412b27479");

        /// <summary>
        /// Survival selects the Specialists achievement type; every other session mode selects the
        /// Rookies type.
        /// </summary>
        public CampaignBullseyeWoodbridge(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteBullseyeWoodbridgeAsSpecialists : AchievementType.CampaignCompleteBullseyeWoodbridgeAsRookies, DisplayResources.CampaignBullseyeWoodbridgeDescription, FacilityId, sessionMode)
        {
        }
    }
}
