/*
 * Defines the RallaNia campaign achievement from a fixed facility Guid, its description resource
 * and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignRallaNia : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("AD9FC16C-C1BF-47F0-93DD-83F0011C7EB6");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignRallaNia(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteRallaNiaAsSpecialists : AchievementType.CampaignCompleteRallaNiaAsRookies, DisplayResources.CampaignRallaNiaDescription, FacilityId, sessionMode)
        {
        }
    }
}
