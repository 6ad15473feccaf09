/*
 * Defines the Lebanon campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignLebanon : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("89c6c92b-d241-4700-96d1-06aecfc40d97");

        /// <summary>
        /// The same achievement type is used for every session mode, which is passed through
        /// unchanged.
        /// </summary>
        public CampaignLebanon(SessionMode sessionMode) :
            base(AchievementType.CampaignLebanon, DisplayResources.CampaignLebanonDescription, FacilityId, sessionMode)
        {
        }
    }
}
