/*
 * Defines the HeroesParadise campaign achievement from a fixed facility Guid and its description
 * resource.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class CampaignHeroesParadise : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("bdcc0278-f851-4829-b234-3fdd7431a509");

        /// <summary>
        /// One achievement type serves every session mode; the mode is only passed through to the
        /// base class.
        /// </summary>
        public CampaignHeroesParadise(SessionMode sessionMode) :
            base(AchievementType.CampaignHeroesParadise, DisplayResources.CampaignHeroesParadiseDescription, FacilityId, sessionMode)
        {
        }
    }
}
