/*
 * Defines the BrateVio campaign achievement from a fixed facility Guid, its description resource
 * and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignBrateVio : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("F4A036FF-61B0-417E-8F2E-81E02ACDD0D1");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignBrateVio(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteBrateVioAsSpecialists : AchievementType.CampaignCompleteBrateVioAsRookies, DisplayResources.CampaignBrateVioDescription, FacilityId, sessionMode)
        {
        }
    }
}
