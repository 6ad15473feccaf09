/*
 * Defines the District306 campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignDistrict306 : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("4390c24a-c7b2-491f-9099-85c809760400");

        /// <summary>
        /// The Specialist achievement type is used whatever the session mode; the mode itself is
        /// passed through unchanged.
        /// </summary>
        public CampaignDistrict306(SessionMode sessionMode) :
            base(AchievementType.CampaignCompleteDistrict306AsSpecialist, DisplayResources.CampaignDistrict306Description, FacilityId, sessionMode)
        {
        }
    }
}
