/*
 * Ties a campaign achievement to a fixed facility id and has no logic of its own. Ranked picks the
 * Long type and any other session mode the Short one.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignEllaFen: BaseCampaignAchievement
    {
        public CampaignEllaFen(SessionMode sessionMode) : base(
            sessionMode == SessionMode.Ranked ? AchievementType.CampaignEllaFenLong : AchievementType.CampaignEllaFenShort,
            DisplayResources.CampaignEllaFenDescription,
            FacilityId,
            sessionMode)
        {
        }

        /// <summary>
        /// Static, so it is ready before the base call reads it.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("078C60CE-828D-4506-93B0-87313DF01938");
    }
}
