/*
 * Completes for a reservation on one of the days from HolidayUtilities.GetTheForceIsStrongWeekend.
 * Those days are also added as extra valid dates when the achievement is built.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralTheForceIsStrong : BaseHolidayReservationAchievement
    {
        public GeneralTheForceIsStrong(SessionMode sessionMode)
            : base(AchievementType.GeneralTheForceIsStrong,
                AchievementCategoryType.Eccentric,
                DisplayResources.GeneralTheForceIsStrongDescription,
                10,
                default(AchievementType?),
                sessionMode)
        {
            ValidExtraDates.AddRange(HolidayUtilities.GetTheForceIsStrongWeekend());
        }

        protected override bool CheckCompleteOn()
        {
            // Truncating to Date drops the time of day, so a reservation at any hour matches a
            // listed day stored at midnight.
            return HolidayUtilities.GetTheForceIsStrongWeekend().Contains(ReservationDate.Date);
        }
    }
}
