/*
 * Defines the TalsaZoTarbes campaign achievement from a fixed facility Guid, its description
 * resource and the session mode it is built for.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignTalsaZoTarbes : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("B4C3719E-7BF1-4440-864F-F06139C4102B");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignTalsaZoTarbes(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteTalsaZoTarbesAsSpecialists : AchievementType.CampaignCompleteTalsaZoTarbesAsRookies, DisplayResources.CampaignTalsaZoTarbesDescription, FacilityId, sessionMode)
        {
        }
    }
}
