/*
 * Holiday reservation achievement for the weekend around Christmas as WeekendHolidayHelper defines
 * it. The constructor sets the valid start and end from the current year's Christmas, while
 * CheckCompleteOn rebuilds the helper from the reservation's year.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralChristmas : BaseHolidayReservationAchievement
    {
        public GeneralChristmas(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.GeneralChristmas : AchievementType.GeneralChristmasTag, AchievementCategoryType.Holidays, DisplayResources.GeneralChristmasDescription, 10, null, sessionMode)
        {
            var holidayHelper = new WeekendHolidayHelper(HolidayUtilities.GetChristmasDateTime(DateTime.Now.Year));
            ValidStartDate = holidayHelper.StartingDateTime;
            ValidEndDate = holidayHelper.EndingDateTime;
        }

        protected override bool CheckCompleteOn()
        {
            // Because the reservation's year is used, a reservation on Christmas weekend of any
            // year is tested against that year's weekend.
            var holidayHelper = new WeekendHolidayHelper(HolidayUtilities.GetChristmasDateTime(ReservationDate.Year));
            return holidayHelper.IsOnWeekend(ReservationDate);
        }
    }
}
