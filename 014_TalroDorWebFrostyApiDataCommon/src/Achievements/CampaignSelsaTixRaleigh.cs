/*
 * Ties a campaign achievement to a fixed facility id and defines no completion logic itself.
 * Ranked selects the Long type, and every other session mode selects the Short one.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignSelsaTixRaleigh: BaseCampaignAchievement
    {
        public CampaignSelsaTixRaleigh(SessionMode sessionMode) : base(
            sessionMode == SessionMode.Ranked ? AchievementType.CampaignSelsaTixRaleighLong : AchievementType.CampaignSelsaTixRaleighShort,
            DisplayResources.CampaignSelsaTixRaleighDescription,
            FacilityId,
            sessionMode)
        {
        }

        /// <summary>
        /// Static, so it is ready before the base call reads it.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("449ebe23-5703-4e62-be18-56afd7d8ced3");
    }
}
