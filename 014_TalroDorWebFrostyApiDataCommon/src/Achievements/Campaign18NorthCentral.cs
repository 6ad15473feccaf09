/*
 * Ties a campaign achievement to a fixed facility id. It uses one achievement type for every
 * session mode and has no completion logic of its own.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class Campaign18NorthCentral: BaseCampaignAchievement
    {
        public Campaign18NorthCentral(SessionMode sessionMode) : base(
            AchievementType.Campaign18NorthCentral,
            DisplayResources.Campaign18NorthCentralDescription,
            FacilityId,
            sessionMode
            )
        {
        }

        /// <summary>
        /// Static, so it is initialized before the constructor hands it to the base.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("88606B4C-D800-4AF3-AE0B-7A6D243D5879");
    }
}
