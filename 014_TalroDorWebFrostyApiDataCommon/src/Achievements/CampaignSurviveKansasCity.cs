/*
 * Defines the SurviveKansasCity campaign achievement from a fixed facility Guid and its
 * description resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignSurviveKansasCity : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("6dc253eb-3f01-4f90-adf7-7f1809e1a016");

        /// <summary>
        /// The caller's session mode is not used: the Specialists type and Survival mode are always
        /// passed to the base class.
        /// </summary>
        public CampaignSurviveKansasCity(SessionMode sessionMode) :
            base(AchievementType.CampaignCompleteSurviveKansasCityAsSpecialists, DisplayResources.CampaignSurviveKansasCityDescription, FacilityId, SessionMode.Survival)
        {
        }
    }
}
