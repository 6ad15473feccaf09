/*
 * Completes a StandardScore general achievement when WeekendHolidayHelper, built from Halloween of
 * the reservation's own year, reports the reservation date as on its weekend. The session mode
 * selects the tactical or virtual type.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralHalloween : BaseHolidayReservationAchievement
    {
        public GeneralHalloween(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Tactical
                     ? AchievementType.GeneralHalloweenTactical
                     : AchievementType.GeneralHalloweenVirtual,
                 AchievementCategoryType.General,
                 DisplayResources.GeneralHalloweenDescription,
                 StandardScore,
                 sessionMode: sessionMode)
        {
        }

        protected override bool CheckCompleteOn()
        {
            // Taking the year from ReservationDate means a reservation is compared only with
            // Halloween of that same year.
            var holiday = new WeekendHolidayHelper(HolidayUtilities.GetHalloweenDateTime(ReservationDate.Year));
            return holiday.IsOnWeekend(ReservationDate);
        }
    }
}
