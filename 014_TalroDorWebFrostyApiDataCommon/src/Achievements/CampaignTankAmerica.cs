/*
 * Defines the TankAmerica campaign achievement from a fixed facility Guid, its description
 * resource and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignTankAmerica : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("1D84E1AB-C717-4F13-83D3-87566F2254C7");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignTankAmerica(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteTankAmericaAsSpecialists : AchievementType.CampaignCompleteTankAmericaAsRookies, DisplayResources.CampaignTankAmericaDescription, FacilityId, sessionMode)
        {
        }
    }
}
