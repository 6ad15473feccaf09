/*
 * Completes a StandardScore general achievement when WeekendHolidayHelper, built from Christmas of
 * the reservation's own year, reports the reservation date as on its weekend. The session mode
 * selects the tactical or virtual type.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralChristmas : BaseHolidayReservationAchievement
    {
        public GeneralChristmas(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Tactical
                     ? AchievementType.GeneralChristmasTactical
                     : AchievementType.GeneralChristmasVirtual,
                 AchievementCategoryType.General,
                 DisplayResources.GeneralChristmasDescription,
                 StandardScore,
                 sessionMode: sessionMode)
        {
        }

        protected override bool CheckCompleteOn()
        {
            // Taking the year from ReservationDate means a reservation is compared only with
            // Christmas of that same year.
            var holiday = new WeekendHolidayHelper(HolidayUtilities.GetChristmasDateTime(ReservationDate.Year));
            return holiday.IsOnWeekend(ReservationDate);
        }
    }
}
