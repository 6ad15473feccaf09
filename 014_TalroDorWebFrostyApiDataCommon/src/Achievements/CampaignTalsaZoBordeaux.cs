/*
 * Defines the TalsaZoBordeaux campaign achievement from a fixed facility Guid, its description
 * resource and the session mode it is built for.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignTalsaZoBordeaux : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("BD73D611-83DC-495B-B42C-9351606C50B8");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignTalsaZoBordeaux(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteTalsaZoBordeauxAsSpecialists : AchievementType.CampaignCompleteTalsaZoBordeauxAsRookies, DisplayResources.CampaignTalsaZoBordeauxDescription, FacilityId, sessionMode)
        {
        }
    }
}
