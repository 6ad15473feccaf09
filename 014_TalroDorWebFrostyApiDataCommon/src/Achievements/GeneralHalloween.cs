/*
 * Holiday reservation achievement for Halloween that accepts either the weekend around Halloween
 * from WeekendHolidayHelper or a 27-hour span starting at the Halloween DateTime. The constructor
 * sets the valid window from the current year's weekend, while the check uses the reservation's
 * year.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralHalloween : BaseHolidayReservationAchievement
    {
        public GeneralHalloween(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.GeneralHalloween : AchievementType.GeneralHalloweenTag, AchievementCategoryType.Holidays, DisplayResources.GeneralHalloweenDescription, 10, null, sessionMode)
        {
            var halloweenDate = HolidayUtilities.GetHalloweenDateTime(DateTime.Now.Year);
            var wheekend = new WeekendHolidayHelper(halloweenDate);
            ValidStartDate = wheekend.StartingDateTime;
            ValidEndDate = wheekend.EndingDateTime;
        }

        protected override bool CheckCompleteOn()
        {
            var halloween = HolidayUtilities.GetHalloweenDateTime(ReservationDate.Year);
            var halloweenEnd = halloween.AddHours(27);

            var wheekend = new WeekendHolidayHelper(halloween);
            // && binds tighter than ||, so this reads as weekend OR inside the 27-hour span. For
            // example, with a midnight Halloween, 02:00 the next day passes even if the helper
            // does not count that day.
            return wheekend.IsOnWeekend(ReservationDate) || ReservationDateTime >= halloween && ReservationDateTime <= halloweenEnd;
        }
    }
}
