/*
 * Defines the RenmeRel campaign achievement from a fixed facility Guid, its description resource
 * and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignRenmeRel : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("DE5F8851-1E08-4F22-99A7-F2D453EA5E45");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignRenmeRel(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteRenmeRelAsSpecialists : AchievementType.CampaignCompleteRenmeRelAsRookies, DisplayResources.CampaignRenmeRelDescription, FacilityId, sessionMode)
        {
        }
    }
}
