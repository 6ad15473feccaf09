/*
 * Ties a campaign achievement to a fixed facility id and has no logic of its own. Ranked picks the
 * Long type and any other session mode the Short one.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignArea52: BaseCampaignAchievement
    {
        public CampaignArea52(SessionMode sessionMode) : base(
            sessionMode == SessionMode.Ranked ? AchievementType.CampaignArea52Long : AchievementType.CampaignArea52Short,
            DisplayResources.CampaignArea52Description,
            FacilityId,
            sessionMode)
        {
        }

        /// <summary>
        /// Static, so it is ready before the base call reads it.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("1a71b1ad-44f7-4b88-b913-48b2f420c2fb");
    }
}
