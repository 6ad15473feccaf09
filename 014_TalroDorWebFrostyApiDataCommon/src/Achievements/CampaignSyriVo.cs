/*
 * Defines the SyriVo campaign achievement from a fixed facility Guid, its description resource and
 * the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignSyriVo : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("C884230B-3D31-4DEE-883D-8E9C8F863E1E");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other mode falls back to the
        /// Rookies type.
        /// </summary>
        public CampaignSyriVo(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteSyriVoAsSpecialists : AchievementType.CampaignCompleteSyriVoAsRookies, DisplayResources.CampaignSyriVoDecription, FacilityId, sessionMode)
        {
        }
    }
}
