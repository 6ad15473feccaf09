/*
 * Awards a holiday achievement when the reservation date falls on the weekend that
 * WeekendHolidayHelper derives around the Independence Day date for that year. The type is chosen
 * by session mode.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralIndependenceDay : BaseHolidayReservationAchievement
    {
        public GeneralIndependenceDay(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.IndependenceDay : AchievementType.PulseIndependenceDay, AchievementCategoryType.Holiday, DisplayResources.GeneralIndependenceDayDescription, 10, null, sessionMode)
        { }

        protected override bool CheckCompleteOn()
        {
            // The holiday date is recomputed on each call from the reservation's own year, so
            // reservations from any year are handled.
            var helper = new WeekendHolidayHelper(HolidayUtilities.GetIndependenceDateTime(ReservationDate.Year));
            return helper.IsOnWeekend(ReservationDate);
        }
    }
}
