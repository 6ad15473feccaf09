/*
 * Completes a StandardScore general achievement when the reservation date falls between
 * Thanksgiving of its own year and three days later, with the session mode choosing the tactical
 * or virtual type.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralThanksgiving : BaseHolidayReservationAchievement
    {
        public GeneralThanksgiving(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Tactical
                     ? AchievementType.GeneralThanksgivingTactical
                     : AchievementType.GeneralThanksgivingVirtual,
                 AchievementCategoryType.General,
                 DisplayResources.GeneralThanksgivingDescription,
                 StandardScore,
                 sessionMode: sessionMode)
        {
        }

        protected override bool CheckCompleteOn()
        {
            var holiday = new ThanksGivingHelper(ReservationDate.Year);
            // Both bounds are inclusive and measured from HolidayDateTime itself. If that value is
            // midnight of the holiday, a reservation exactly three days later at midnight counts,
            // but one later that day does not.
            return (ReservationDate >= holiday.HolidayDateTime &&
                    ReservationDate <= holiday.HolidayDateTime.AddDays(3));
        }
    }
}
