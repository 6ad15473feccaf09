/*
 * Ties a campaign achievement to a fixed facility id and has no logic of its own. Ranked picks the
 * Long type and any other session mode the Short one.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignAurora: BaseCampaignAchievement
    {
        public CampaignAurora(SessionMode sessionMode) : base(
            sessionMode == SessionMode.Ranked ? AchievementType.CampaignAuroraLong : AchievementType.CampaignAuroraShort,
            DisplayResources.CampaignAuroraDescription,
            FacilityId,
            sessionMode)
        {
        }

        /// <summary>
        /// Static, so it is ready before the base call reads it.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("D02AFA69-B9CF-4495-AE8A-75374FA16060");
    }
}
