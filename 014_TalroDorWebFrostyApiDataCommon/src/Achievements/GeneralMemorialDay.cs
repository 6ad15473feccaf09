/*
 * Awards a seasonal achievement for a reservation during the weekend that WeekendHolidayHelper
 * builds around the Memorial Day date. The constructor sets the advertised window from the current
 * year. The completion check rebuilds the helper for the reservation's year and leaves the weekend
 * test to it.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralMemorialDay : BaseHolidayReservationAchievement
    {
        public GeneralMemorialDay(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tag ? AchievementType.GeneralTagMemorialDay : AchievementType.GeneralMemorialDay,
                AchievementCategoryType.Seasonal, DisplayResources.GeneralMemorialDayDescription,
                10, null, sessionMode)
        {
            var weekendHolidayHelper = new WeekendHolidayHelper(HolidayUtilities.GetMemorialDay(DateTime.Now.Year));

            ValidStartDate = weekendHolidayHelper.StartingDateTime;
            ValidEndDate = weekendHolidayHelper.EndingDateTime;
        }

        protected override bool CheckCompleteOn()
        {
            var weekendHolidayHelper = new WeekendHolidayHelper(HolidayUtilities.GetMemorialDay(ReservationDate.Year));

            return weekendHolidayHelper.IsOnWeekend(ReservationDateTime);
        }
    }
}
