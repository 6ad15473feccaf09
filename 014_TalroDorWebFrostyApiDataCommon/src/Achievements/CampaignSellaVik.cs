/*
 * Ties a campaign achievement to a fixed facility id and has no logic of its own. Ranked picks the
 * Long type and any other session mode the Short one.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignSellaVik: BaseCampaignAchievement
    {
        public CampaignSellaVik(SessionMode sessionMode) : base(
            sessionMode == SessionMode.Ranked ? AchievementType.CampaignSellaVikLong : AchievementType.CampaignSellaVikShort,
            DisplayResources.CampaignSellaVikDescription,
            FacilityId,
            sessionMode)
        {
        }

        /// <summary>
        /// Static, so it is ready before the base call reads it.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("D01A7B70-FB91-4A97-A362-A75933DA9EA4");
    }
}
