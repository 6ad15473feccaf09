/*
 * Defines the FenreLix campaign achievement from a fixed facility Guid, its description resource
 * and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignFenreLix : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("B5920345-FDD4-44A5-82EC-D348DEDC1D1B");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignFenreLix(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteFenreLixAsSpecialists : AchievementType.CampaignCompleteFenreLixAsRookies, DisplayResources.CampaignFenreLixDescription, FacilityId, sessionMode)
        {
        }
    }
}
