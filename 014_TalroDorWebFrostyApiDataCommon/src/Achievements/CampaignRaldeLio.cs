/*
 * Defines the RaldeLio campaign achievement from a fixed facility Guid, its description resource
 * and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignRaldeLio : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("078C60CE-828D-4506-93B0-87313DF01938");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignRaldeLio(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteRaldeLioAsSpecialists : AchievementType.CampaignCompleteRaldeLioAsRookies, DisplayResources.CampaignRaldeLioDescription, FacilityId, sessionMode)
        {
        }
    }
}
