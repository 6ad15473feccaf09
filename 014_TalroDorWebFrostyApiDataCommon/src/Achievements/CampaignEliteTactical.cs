/*
 * Defines the EliteTactical campaign achievement from a fixed facility Guid, its description
 * resource and the session mode it is built for.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignEliteTactical : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("CBA7CE3A-AE2B-4065-B1D7-272D0A441C6A");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignEliteTactical(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteEliteTacticalAsSpecialists : AchievementType.CampaignCompleteEliteTacticalAsRookies, DisplayResources.CampaignEliteTacticalDescription, FacilityId, sessionMode)
        {
        }
    }
}
