/*
 * Defines the ClassifiedYYCLockdown campaign achievement from a fixed facility Guid and its
 * description resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignClassifiedYYCLockdown : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("b7742a10-68bc-46d5-aa37-c1ce3a3c1104");

        /// <summary>
        /// One achievement type serves every session mode; the mode is only passed through to the
        /// base class.
        /// </summary>
        public CampaignClassifiedYYCLockdown(SessionMode sessionMode) :
            base(AchievementType.CampaignClassifiedYYCLockdown, DisplayResources.CampaignClassifiedYYCLockdownDescription, FacilityId, sessionMode)
        {
        }
    }
}
