/*
 * Defines the RenmeRelDaybreak campaign achievement from its own fixed facility Guid, its
 * description resource and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignRenmeRelDaybreak : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("9d8db092-95df-474c-ba2b-9ef8007346c3");

        /// <summary>
        /// Survival picks the Specialists achievement type; any other session mode falls back to
        /// the Rookies type.
        /// </summary>
        public CampaignRenmeRelDaybreak(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteRenmeRelDaybreakAsSpecialists : AchievementType.CampaignCompleteRenmeRelDaybreakAsRookies, DisplayResources.CampaignRenmeRelDaybreakDescription, FacilityId, sessionMode)
        {
        }
    }
}
