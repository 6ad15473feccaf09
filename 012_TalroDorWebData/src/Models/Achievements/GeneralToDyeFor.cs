using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class GeneralToDyeFor : ReservationAchievement
    {
        public GeneralToDyeFor(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.GeneralToDyeFor : AchievementType.SchoolToDyeFor, AchievementCategoryType.SpecialEvents, DisplayResources.GeneralToDyeForDescription, 10,
            new AchievementType?(), sessionMode)
        {
        }

        public override bool CheckComplete(ReservationAchievementTransportModel reservation, GameModeType gameMode)
        {
            if (reservation == null)
            {
                return false;
            }

            // The Easter year is taken from the stored session date, and the comparison below uses
            // the converted local date.
            DateTime easter = GetEasterSunday(reservation.SessionDate.Year);
            // The session time is converted to the facility's time zone before the time of day is
            // dropped. A late evening session therefore counts on its local day.
            DateTime sessionDate = reservation.SessionDate.ConvertTimeFromUtc(reservation.FacilityTimeZoneInfo).Date;

            if (sessionDate == easter)
            {
                return true;
            }

            // The Saturday before Easter counts too, so the badge covers two days.
            if (sessionDate == easter.AddDays(-1))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The Meeus/Jones/Butcher implementation
        /// Http://www.codeproject.com/Articles/24373/A-Neat-Algorithm-for-Calculating-Easter-Dates-For
        /// </summary>
        /// <returns></returns>
        private DateTime GetEasterSunday(int year)
        {
            // Constants
            const int c19 = 19; // Used when calculating day
            const int c31 = 31; // A months largest day
            const int c30 = 30; // Used when calculating day
            const int c29 = 29; // Used when calculating day
            const int c28 = 28; // Used when calculating day
            const int c21 = 21; // Used when calculating day
            const int c11 = 11; // Used when calculating day
            const int c25 = 25; // used when calculating day
            const int c15 = 15; // used when calculating day
            const int c13 = 13; // used when calculating day
            const int c7 = 7; // used when calculating day
            const int c4 = 4; // Days next Sunday day
            const int c2 = 2; // Days after march day
            const int c3 = 3; // Used when calculating day

            var g = year % c19;
            var c = year / 100;
            // The result h stays between 0 and 29 because of the mod 30.
            var h = (c - (c / c4) - ((8 * c + c13) / c25) + c19 * g + c15) % c30;
            var i = h - (h / c28) * (1 - (h / c28) * (c29 / (h + 1)) * ((c21 - g) / c11));
            // The day is counted from March 1, so values above 31 run into April.
            var day = i - ((year + (year / c4) + i + c2 - c + (c / c4)) % c7) + c28;
            var month = c3;

            // For example, a computed day of 36 becomes April 5.
            if (day > c31)
            {
                month++;
                day -= c31;
            }

            return new DateTime(year, month, day);
        }
    }
}
