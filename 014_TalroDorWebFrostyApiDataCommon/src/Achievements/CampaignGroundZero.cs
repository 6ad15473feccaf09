/*
 * Defines the GroundZero campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignGroundZero : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("00698848-c938-4719-bd9d-d2d287eb891e");

        /// <summary>
        /// One achievement type serves every session mode; the mode is only passed through.
        /// </summary>
        public CampaignGroundZero(SessionMode sessionMode) :
            base(AchievementType.CampaignGroundZero, DisplayResources.CampaignGroundZeroDescription, FacilityId, sessionMode)
        {
        }
    }
}
