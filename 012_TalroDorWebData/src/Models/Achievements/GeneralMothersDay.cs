/*
 * Completes when a reservation's local session date equals the Mother's Day date that
 * MothersDayHelper computes for that year. The base class handles a null reservation and removes
 * the time of day. Tactical mode selects the General type and other modes the School type; the
 * achievement is worth 10 in special events.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;

namespace TalroDor.Web.Data.Models.Achievements
{
    /// <summary>
    /// Achievement for playing on Mother's Day
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    public class GeneralMothersDay : BaseHolidayReservationAchievement
    {
        public GeneralMothersDay(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.GeneralMothersDay : AchievementType.SchoolMothersDay, AchievementCategoryType.SpecialEvents, DisplayResources.GeneralMothersDayDescription, 10, null, sessionMode)
        {
        }

        protected override bool CheckCompleteOn()
        {
            MothersDayHelper mothersDay = new MothersDayHelper(ReservationDate.Year);

            // ReservationDate is at midnight, so this matches only if HolidayDateTime also carries
            // no time of day.
            return mothersDay.HolidayDateTime == ReservationDate;
        }
    }
}
