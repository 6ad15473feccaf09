/*
 * Ties a campaign achievement to a fixed facility id and defines no completion logic itself.
 * Ranked selects the Long type, and every other session mode selects the Short one.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignBattlefieldCQB: BaseCampaignAchievement
    {
        public CampaignBattlefieldCQB(SessionMode sessionMode) : base(
            sessionMode == SessionMode.Ranked ? AchievementType.CampaignBattlefieldCQBLong : AchievementType.CampaignBattlefieldCQBShort,
            DisplayResources.CampaignBattlefieldCQBDescription,
            FacilityId,
            sessionMode)
        {
        }

        /// <summary>
        /// Static, so it is ready before the base call reads it.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("8f351f6b-9ca5-42b5-a441-49143b22f8f5");
    }
}
