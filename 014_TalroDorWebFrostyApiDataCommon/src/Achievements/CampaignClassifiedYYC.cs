/*
 * Defines the ClassifiedYYC campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignClassifiedYYC : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("22840E17-CF3A-4EAE-85A0-7A65996B1AF4");

        /// <summary>
        /// One achievement type serves every session mode; the mode is only passed through to the
        /// base class.
        /// </summary>
        public CampaignClassifiedYYC(SessionMode sessionMode) :
            base(AchievementType.CampaignClassifiedYYC, DisplayResources.CampaignClassifiedYYCDescription, FacilityId, sessionMode)
        {
        }
    }
}
