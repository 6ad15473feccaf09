/*
 * Completes a StandardScore general achievement when WeekendHolidayHelper, built from Memorial Day
 * of the reservation's own year, reports the reservation date as on its weekend. The session mode
 * selects the tactical or virtual type.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralMemorialDay : BaseHolidayReservationAchievement
    {
        public GeneralMemorialDay(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Tactical
                     ? AchievementType.GeneralMemorialDayTactical
                     : AchievementType.GeneralMemorialDayVirtual,
                 AchievementCategoryType.General,
                 DisplayResources.GeneralMemorialDayDescription,
                 StandardScore,
                 sessionMode: sessionMode)
        {
        }

        protected override bool CheckCompleteOn()
        {
            // Taking the year from ReservationDate means a reservation is compared only with that
            // year's Memorial Day.
            var holiday = new WeekendHolidayHelper(HolidayUtilities.GetMemorialDay(ReservationDate.Year));
            return holiday.IsOnWeekend(ReservationDate);
        }
    }
}
