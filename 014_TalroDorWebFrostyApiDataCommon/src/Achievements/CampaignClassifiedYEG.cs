/*
 * Defines the ClassifiedYEG campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignClassifiedYEG : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("eb169b24-7ab2-48e1-84aa-1f1d4aea9f67");

        /// <summary>
        /// One achievement type serves every session mode; the mode is only passed through to the
        /// base class.
        /// </summary>
        public CampaignClassifiedYEG(SessionMode sessionMode) :
            base(AchievementType.CampaignClassifiedYEG, DisplayResources.CampaignClassifiedYEGDescription, FacilityId, sessionMode)
        {
        }
    }
}
