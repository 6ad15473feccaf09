/*
 * Holiday reservation achievement for a reservation that falls in a 27-hour span starting at
 * Father's Day as FathersDayHelper computes it. The constructor adds the current year's holiday as
 * an extra valid date, while the check recomputes the holiday for the reservation's year.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralFathersDay : BaseHolidayReservationAchievement
    {
        public GeneralFathersDay(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.GeneralFathersDay : AchievementType.GeneralFathersDayTag, AchievementCategoryType.Holidays, DisplayResources.GeneralFathersDayDescription, 10, null, sessionMode)
        {
            var thisSeasonHelper = new FathersDayHelper(DateTime.Now.Year);
            ValidExtraDates.Add(thisSeasonHelper.HolidayDateTime);
        }

        protected override bool CheckCompleteOn()
        {
            var fathersDay = new FathersDayHelper(ReservationDate.Year).HolidayDateTime;
            // Both ends are inclusive. For example, if HolidayDateTime is midnight, the span runs
            // through 03:00 the next day.
            var endDate = fathersDay.AddHours(27);

            return ReservationDateTime >= fathersDay && ReservationDateTime <= endDate;
        }
    }
}
