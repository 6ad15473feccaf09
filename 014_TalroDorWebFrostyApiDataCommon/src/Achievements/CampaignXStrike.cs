/*
 * Defines the XStrike campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignXStrike : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("455f95a9-a314-475a-8e33-c70ce4013293");

        /// <summary>
        /// The same achievement type is used for every session mode, which is passed through
        /// unchanged.
        /// </summary>
        public CampaignXStrike(SessionMode sessionMode) :
            base(AchievementType.CampaignXStrike, DisplayResources.CampaignXStrikeDescription, FacilityId, sessionMode)
        {
        }
    }
}
