/*
 * Defines the Minneapolis campaign achievement from a fixed facility Guid, its description
 * resource and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignMinneapolis : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("22441DA8-AD56-46C1-BAED-FDA19E01D2AD");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignMinneapolis(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteMinneapolisAsSpecialists : AchievementType.CampaignCompleteMinneapolisAsRookies, DisplayResources.CampaignMinneapolisDescription, FacilityId, sessionMode)
        {
        }
    }
}
