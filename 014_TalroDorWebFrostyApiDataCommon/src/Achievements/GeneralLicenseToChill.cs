/*
 * Awards a seasonal achievement for a reservation made in winter, with SeasonHelper supplying both
 * the date bounds and the check.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralLicenseToChill : BaseHolidayReservationAchievement
    {
        public GeneralLicenseToChill(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tag ? AchievementType.GeneralTagLicenseToChill : AchievementType.GeneralLicenseToChill,
                AchievementCategoryType.Seasonal, DisplayResources.GeneralLicenseToChillDescription,
                10, null, sessionMode)
        {
            // The advertised window runs from winter's start to spring's start as SeasonHelper
            // defines them. Completion instead asks SeasonHelper.IsInWinter about the reservation
            // time itself.
            ValidStartDate = SeasonHelper.WinterStartDateTime;
            ValidEndDate = SeasonHelper.SpringStartDateTime;
        }

        protected override bool CheckCompleteOn()
        {
            return SeasonHelper.IsInWinter(ReservationDateTime);
        }
    }
}
