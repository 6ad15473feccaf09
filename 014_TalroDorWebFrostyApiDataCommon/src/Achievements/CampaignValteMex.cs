/*
 * Defines the ValteMex campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignValteMex : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("493914E4-D4FC-4416-A60A-845DADED47B2");

        /// <summary>
        /// One achievement type serves every session mode; the mode is only passed through.
        /// </summary>
        public CampaignValteMex(SessionMode sessionMode) :
            base(AchievementType.CampaignCompleteValteMexAsrookies, DisplayResources.CampaignValteMexDescription, FacilityId, sessionMode)
        {
        }
    }
}
