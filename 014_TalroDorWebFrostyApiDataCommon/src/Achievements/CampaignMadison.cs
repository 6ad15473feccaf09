/*
 * Defines the Madison campaign achievement from a fixed facility Guid, its description resource
 * and the given session mode.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignMadison : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("0B5311AE-C44D-42A9-90B9-A1526EBFE756");

         /// <summary>
         /// Survival picks the Specialists achievement type; any other mode falls back to the
         /// Rookies type.
         /// </summary>
         public CampaignMadison(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Survival ? AchievementType.CampaignCompleteMadisonAsSpecialists : AchievementType.CampaignCompleteMadisonAsRookies, DisplayResources.CampaignMadisonDescription, FacilityId, sessionMode)
        {
        }
    }
}
