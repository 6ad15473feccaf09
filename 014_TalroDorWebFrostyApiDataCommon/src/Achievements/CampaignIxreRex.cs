/*
 * Defines the IxreRex campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignIxreRex : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("1f680923-62af-4373-97a6-53cc5fd25f88");

        /// <summary>
        /// One achievement type serves every session mode; the mode is only passed through.
        /// </summary>
        public CampaignIxreRex(SessionMode sessionMode) :
            base(AchievementType.CampaignCompleteIxreRex, DisplayResources.CampaignIxreRexDescription, FacilityId, sessionMode)
        {
        }
    }
}
