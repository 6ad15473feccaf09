/*
 * Holiday reservation achievement for sessions on 14 February, with the session mode choosing the
 * Solo or Tag type.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralBeMyValentine : BaseHolidayReservationAchievement
    {
        public GeneralBeMyValentine(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.GeneralBeMyValentine : AchievementType.GeneralBeMyValentineTag, AchievementCategoryType.Holidays, DisplayResources.GeneralBeMyValentineDescription, 10, null, sessionMode)
        {
            // The extra valid date uses the clock's current year at construction time.
            ValidExtraDates.Add(new DateTime(DateTime.Now.Year, 2, 14));
        }

        protected override bool CheckCompleteOn()
        {
            // The date is built from the reservation's own year, so a reservation from any year is
            // compared with its own 14 February. The equality is exact, so it matches only when
            // ReservationDate is midnight of that day.
            var valentineDate = new DateTime(ReservationDate.Year, 2, 14);
            return ReservationDate == valentineDate;
        }
    }
}
