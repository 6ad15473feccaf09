/*
 * Ties a campaign achievement to a fixed facility id. It passes the Short type and
 * SessionMode.Ranked to the base, whatever mode the caller gives.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignBullseyeVirtualCombat: BaseCampaignAchievement
    {
        public CampaignBullseyeVirtualCombat(SessionMode sessionMode) : base(
            AchievementType.CampaignBullseyeVirtualCombatShort,
            DisplayResources.CampaignBullseyeVirtualCombatDescription,
            FacilityId,
            SessionMode.Ranked
            )
        {
        }

        /// <summary>
        /// Static, so it is ready before the base call reads it.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("CAB429D0-F75C-4F81-894D-892E1E74F4D2");
    }
}
