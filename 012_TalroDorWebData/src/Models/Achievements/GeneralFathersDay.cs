/*
 * Awards a holiday achievement when the reservation's date is the day that FathersDayHelper
 * computes for that date's own year. The type is chosen by session mode.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Models.Achievements.Helpers;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralFathersDay : BaseHolidayReservationAchievement
    {
        public GeneralFathersDay(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.FathersDay : AchievementType.PulseFathersDay, AchievementCategoryType.Holiday, DisplayResources.GeneralFathersDayDescription, 10, null, sessionMode)
        {
        }

        protected override bool CheckCompleteOn()
        {
            // The time of day is stripped from ReservationDate before the comparison, and the
            // helper is rebuilt from the reservation's year on each call.
            return ReservationDate.Date == new FathersDayHelper(ReservationDate.Year).HolidayDateTime;
        }
    }
}
