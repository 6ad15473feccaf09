/*
 * Ties a campaign achievement to a fixed facility id. It always passes the Long type, whatever the
 * session mode, and has no logic of its own.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignBattleWorks: BaseCampaignAchievement
    {
        public CampaignBattleWorks(SessionMode sessionMode) : base(
            AchievementType.CampaignBattleWorksLong,
            DisplayResources.CampaignBattleWorksDescription,
            FacilityId,
            sessionMode
            )
        {
        }

        /// <summary>
        /// Static, so it is initialized before the base call reads it.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("7C0C1B76-D1B6-4FD5-88DF-35BB51CCD6F7");
    }
}
