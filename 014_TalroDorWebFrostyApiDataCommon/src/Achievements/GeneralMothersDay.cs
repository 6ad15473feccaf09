/*
 * Awards a seasonal achievement for a reservation on the Mother's Day date that MothersDayHelper
 * computes. The current year's date is added as an extra valid date.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralMothersDay : BaseHolidayReservationAchievement
    {
        public GeneralMothersDay(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tag ? AchievementType.GeneralTagMothersDay : AchievementType.GeneralMothersDay,
                AchievementCategoryType.Seasonal, DisplayResources.GeneralMothersDayDescription,
                10, null, sessionMode)
        {
            ValidExtraDates.Add(new MothersDayHelper(DateTime.Now.Year).HolidayDateTime);
        }

        protected override bool CheckCompleteOn()
        {
            var mothersDay = new MothersDayHelper(ReservationDate.Year).HolidayDateTime;
            // One day plus three hours gives an inclusive 27-hour window from the helper's date.
            // The window is built for the reservation's year rather than the current one.
            var endOfDay = mothersDay.AddDays(1).AddHours(3);

            return ReservationDateTime >= mothersDay && ReservationDateTime <= endOfDay;
        }
    }
}
