/*
 * Ties a campaign achievement to a fixed facility id and has no logic of its own. Ranked picks the
 * Long type and any other session mode the Short one.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignZenriLix: BaseCampaignAchievement
    {
        public CampaignZenriLix(SessionMode sessionMode) : base(
            sessionMode == SessionMode.Ranked ? AchievementType.CampaignZenriLixLong : AchievementType.CampaignZenriLixShort,
            DisplayResources.CampaignZenriLixDescription,
            FacilityId,
            sessionMode)
        {
        }

        /// <summary>
        /// Static, so it is ready before the base call reads it.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("AA73CB7F-DA48-44B6-9B80-05169667EAA0");
    }
}
