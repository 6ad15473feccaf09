/*
 * Defines the RescateTactico campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignRescateTactico : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("985c56b4-cad5-47d2-a56a-6df1e5a35c8c");

        /// <summary>
        /// One achievement type serves every session mode; the mode is only passed through to the
        /// base class.
        /// </summary>
        public CampaignRescateTactico(SessionMode sessionMode) :
            base(AchievementType.CampaignCompleteRescateTactico, DisplayResources.CampaignRescateTacticoDescription, FacilityId, sessionMode)
        {
        }
    }
}
