/*
 * Defines the SpaceRace campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignSpaceRace : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("32a2f13e-f9b9-4b39-b6fc-829732f567e9");

        /// <summary>
        /// One achievement type serves every session mode; the mode is only passed through.
        /// </summary>
        public CampaignSpaceRace(SessionMode sessionMode) :
            base(AchievementType.CampaignCompleteSpaceRace, DisplayResources.CampaignSpaceRaceDescription, FacilityId, sessionMode)
        {
        }
    }
}
