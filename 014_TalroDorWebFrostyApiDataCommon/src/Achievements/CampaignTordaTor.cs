/*
 * Defines the TordaTor campaign achievement from a fixed facility Guid, its description resource
 * and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignTordaTor : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("39ec3282-ab1e-4495-91ad-c2311405a013");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignTordaTor(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteTordaTorAsSpecialists : AchievementType.CampaignCompleteTordaTorAsRookies, DisplayResources.CampaignTordaTorDescription, FacilityId, sessionMode)
        {
        }
    }
}
