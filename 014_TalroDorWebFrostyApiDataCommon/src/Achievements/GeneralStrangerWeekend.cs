/*
 * Completes for a reservation whose date is one of the values HolidayUtilities.GetStrangerWeekend
 * returns. The same values are added as extra valid dates when the achievement is built.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralStrangerWeekend : BaseHolidayReservationAchievement
    {
        public GeneralStrangerWeekend(SessionMode sessionMode)
            : base(AchievementType.GeneralStrangerWeekend,
                AchievementCategoryType.Eccentric,
                DisplayResources.GeneralStrangerWeekendDescription,
                10,
                default(AchievementType?),
                sessionMode)
        {
            ValidExtraDates.AddRange(HolidayUtilities.GetStrangerWeekend());
        }

        protected override bool CheckCompleteOn()
        {
            // The list is fetched again on each check, and ReservationDate is compared by equality
            // as stored, with no truncation of the time of day.
            return HolidayUtilities.GetStrangerWeekend().Contains(ReservationDate);
        }
    }
}
