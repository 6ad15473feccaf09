/*
 * Defines the Defcon1 campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignDefcon1 : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("7bf91df9-e60f-4dde-ac57-9f745462ebed");

        /// <summary>
        /// The same achievement type is used for every session mode, which is passed through
        /// unchanged.
        /// </summary>
        public CampaignDefcon1(SessionMode sessionMode) :
            base(AchievementType.CampaignDefcon1, DisplayResources.CampaignDefcon1Description, FacilityId, sessionMode)
        {
        }
    }
}
