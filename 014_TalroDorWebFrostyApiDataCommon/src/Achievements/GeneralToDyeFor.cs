/*
 * Completes for a reservation that falls on the weekend built around Easter Sunday of the
 * reservation's year, as judged by WeekendHolidayHelper. The constructor builds the same helper
 * from the current year's Easter to set the valid window. Easter Sunday itself is computed with
 * integer arithmetic alone.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using System;

using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralToDyeFor : BaseHolidayReservationAchievement
    {
        public GeneralToDyeFor(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Corporate ? AchievementType.GeneralCorporateToDyeFor : AchievementType.GeneralToDyeFor,
                AchievementCategoryType.Eccentric,
                DisplayResources.GeneralToDyeForDescription,
                10,
                default(AchievementType?),
                sessionMode)
        {
            var weekendHelper = new WeekendHolidayHelper(GetEasterSunday(DateTime.Now.Year));
            ValidStartDate = weekendHelper.StartingDateTime;
            ValidEndDate = weekendHelper.EndingDateTime;
        }

        protected override bool CheckCompleteOn()
        {
            var weekendHelper = new WeekendHolidayHelper(GetEasterSunday(ReservationDate.Year));
            return weekendHelper.IsOnWeekend(ReservationDateTime);
        }

        /// <summary>
        /// Each step uses integer division and remainders. The resulting day is counted from the
        /// start of March, and any day past 31 spills over into April.
        /// </summary>
        private DateTime GetEasterSunday(int year)
        {
            int day = 0;
            int month = 0;

            int g = year % 19;
            int c = year / 100;
            int h = (c - c / 4 - (8 * c + 13) / 25 + 19 * g + 15) % 30;
            int i = h - h / 28 * (1 - h / 28 * (29 / (h + 1)) * ((21 - g) / 11));
            day = i - ((year + year / 4 + i + 2 - c + c / 4) % 7) + 28;
            month = 3;

            // Example: a raw day of 35 becomes April 4, and a raw day of 31 stays March 31.
            if (day > 31)
            {
                month++;
                day -= 31;
            }

            return new DateTime(year, month, day);
        }
    }
}
