/*
 * Defines the Solrotra campaign achievement from a fixed facility Guid, its description resource
 * and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignSolrotra : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("59AC5EA4-1578-421A-81B5-3896850E190E");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignSolrotra(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteSolrotraAsSpecialists : AchievementType.CampaignCompleteSolrotraAsRookies, DisplayResources.CampaignSolrotraDescription, FacilityId, sessionMode)
        {
        }
    }
}
