/*
 * Defines the District57 campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignDistrict57 : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("B1D34DF0-91DE-494A-8AAA-E6E42BA2BC4F");

        /// <summary>
        /// The caller's session mode is not used: the Specialist type and Survival mode are always
        /// passed to the base class.
        /// </summary>
        public CampaignDistrict57(SessionMode sessionMode) :
            base(AchievementType.CampaignCompleteDistrict57AsSpecialist, DisplayResources.CampaignDistrict57Description, FacilityId, SessionMode.Survival)
        {
        }
    }
}
