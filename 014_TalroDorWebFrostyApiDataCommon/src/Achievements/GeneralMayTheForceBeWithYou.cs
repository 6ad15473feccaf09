/*
 * Awards a seasonal achievement for a reservation on the date HolidayUtilities gives for the year.
 * That date for the current year is also registered as an extra valid date.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralMayTheForceBeWithYou : BaseHolidayReservationAchievement
    {
        public GeneralMayTheForceBeWithYou(SessionMode sessionMode)
            : base(AchievementType.GeneralMayTheForceBeWithYou,
                AchievementCategoryType.Seasonal, DisplayResources.GeneralMayTheForceBeWithYouDescription,
                10, null, sessionMode)
        {
            ValidExtraDates.Add(HolidayUtilities.GetStarWarsDay(DateTime.Now.Year));
        }

        protected override bool CheckCompleteOn()
        {
            var starWarsDay = HolidayUtilities.GetStarWarsDay(ReservationDate.Year);
            // The check uses the reservation's year and accepts times from that date up to 27
            // hours later, with both ends inclusive.
            var endOfDay = starWarsDay.AddHours(27);

            return ReservationDateTime >= starWarsDay && ReservationDateTime <= endOfDay;
        }
    }
}
