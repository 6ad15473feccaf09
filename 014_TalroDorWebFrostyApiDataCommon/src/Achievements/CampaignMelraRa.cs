/*
 * Defines the MelraRa campaign achievement from a fixed facility Guid, its description resource
 * and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignMelraRa : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("F9CD5282-EC46-4011-A25A-02E0E6E20EE2");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other mode falls back to the
        /// Rookies type.
        /// </summary>
        public CampaignMelraRa(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteMelraRaAsSpecialists : AchievementType.CampaignCompleteMelraRaAsRookies, DisplayResources.CampaignMelraRaDescription, FacilityId, sessionMode)
        {
        }
    }
}
