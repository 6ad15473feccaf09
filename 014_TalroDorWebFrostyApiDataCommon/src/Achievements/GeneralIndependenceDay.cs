/*
 * Holiday reservation achievement for the weekend around Independence Day as WeekendHolidayHelper
 * defines it, with the session mode choosing the Solo or Tag type. The constructor fixes the valid
 * window from the current year's holiday, while CheckCompleteOn recomputes the helper for the
 * reservation's year.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralIndependenceDay : BaseHolidayReservationAchievement
    {
        public GeneralIndependenceDay(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.GeneralIndependenceDay : AchievementType.GeneralIndependenceDayTag, AchievementCategoryType.Holidays, DisplayResources.GeneralIndependenceDayDescription, 10, null, sessionMode)
        {
            var holidayHelper = new WeekendHolidayHelper(HolidayUtilities.GetIndependenceDateTime(DateTime.Now.Year));
            ValidStartDate = holidayHelper.StartingDateTime;
            ValidEndDate = holidayHelper.EndingDateTime;
        }

        protected override bool CheckCompleteOn()
        {
            var holidayHelper = new WeekendHolidayHelper(HolidayUtilities.GetIndependenceDateTime(ReservationDate.Year));
            // Unlike the Christmas check, this passes ReservationDateTime with its time of day to
            // IsOnWeekend.
            return holidayHelper.IsOnWeekend(ReservationDateTime);
        }
    }
}
