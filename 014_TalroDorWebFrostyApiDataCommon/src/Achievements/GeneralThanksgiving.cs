/*
 * Completes for a reservation that falls between that year's Thanksgiving holiday moment and three
 * days plus 27 hours later. The constructor sets the valid window from the current year's holiday,
 * while the check rebuilds the helper from the reservation's own year.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralThanksgiving : BaseHolidayReservationAchievement
    {
        public GeneralThanksgiving(SessionMode sessionMode)
        : base(sessionMode == SessionMode.Corporate ? AchievementType.GeneralCorporateThanksgiving : AchievementType.GeneralThanksgiving,
                AchievementCategoryType.Eccentric,
                DisplayResources.GeneralThanksgivingDescription,
                10,
                default(AchievementType?),
                sessionMode)
        {
            var thanksGivingHelper = new ThanksGivingHelper(DateTime.Now.Year);
            ValidStartDate = thanksGivingHelper.HolidayDateTime;
            // The valid window set here closes three days after the holiday moment.
            ValidEndDate = ValidStartDate.Value.AddDays(3);
        }

        protected override bool CheckCompleteOn()
        {
            var thanksGivingHelper = new ThanksGivingHelper(ReservationDate.Year);
            // Both ends are included, and the accepted span totals 99 hours (72 plus 27) after the
            // holiday moment.
            return ReservationDate >= thanksGivingHelper.HolidayDateTime
                && ReservationDate <= thanksGivingHelper.HolidayDateTime.AddDays(3).AddHours(27);
        }
    }
}
