using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data.Models.Achievements
{
    /// <summary>
    /// Achievement for playing on Saint Patrick's Day.
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    public class GeneralLucky : ReservationAchievement
    {
        /// <summary>
        /// The March month.
        /// </summary>
        private const int March = 3;

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralLucky" /> class.
        /// </summary>
        /// <param name="sessionMode">The session mode.</param>
        public GeneralLucky(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.GeneralLucky : AchievementType.SchoolLucky, AchievementCategoryType.SpecialEvents, DisplayResources.GeneralLuckyDescription, 10, new AchievementType?(), sessionMode)
        {
        }

        #region Methods

        /// <summary>
        /// Occurs when a <see cref="ReservationAchievementTransportModel"/> has been processed.
        /// In other words - when a reservation was marked as attended.
        /// </summary>
        /// <param name="reservation">The reservation.</param>
        /// <param name="gameMode">The game mode.</param>
        /// <returns>True - if the criteria was met for this achievement. Otherwise false.</returns>
        public override bool CheckComplete(ReservationAchievementTransportModel reservation, GameModeType gameMode)
        {
            // A missing reservation never earns the badge, so no date is read.
            if (reservation == null)
            {
                return false;
            }

            // The local session date is used so the holiday is judged by the facility's own
            // calendar day.
            return IsDateTimeWithinSaintPatricksDayRange(reservation.SessionDateLocal);
        }

        /// <summary>
        /// Gets the current saint patricks day of week.
        /// </summary>
        /// <param name="year">The year.</param>
        /// <returns>System.DayOfWeek.</returns>
        private static DayOfWeek GetCurrentSaintPatricksDayOfWeek(int year)
        {
            // The weekday of the 17th in the session's year decides which two-day window counts.
            DateTime saintPatricksDay = new DateTime(year, March, 17);

            return saintPatricksDay.DayOfWeek;
        }

        /// <summary>
        /// Determines whether the date time is within Saint Patricks day range.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns><c>true</c> if within valid range, <c>false</c>.</returns>
        private bool IsDateTimeWithinSaintPatricksDayRange(DateTime dateTime)
        {
            DayOfWeek daysOfWeek = GetCurrentSaintPatricksDayOfWeek(dateTime.Year);

            // Only two days qualify: the start day and the day after it, both in March.
            return IsMonthMarch(dateTime.Month) && (dateTime.Day == GetValidStartDay(daysOfWeek) || dateTime.Day == GetValidEndDay(daysOfWeek));
        }

        /// <summary>
        /// Determines whether [is month march] [the specified month].
        /// </summary>
        /// <param name="month">The month.</param>
        /// <returns><c>true</c> if the month is March, <c>false</c>.</returns>
        public static bool IsMonthMarch(int month)
        {
            return month == March;
        }

        /// <summary>
        /// Gets the valid start day.
        /// </summary>
        /// <param name="dayOfWeek">The day of week.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public static int GetValidStartDay(DayOfWeek dayOfWeek)
        {
            // The start day is chosen so that the window follows the weekday of the 17th. If the
            // 17th is a Saturday the window is the 17th and 18th. If it is a Sunday, the 16th and
            // 17th. If it is a Wednesday, the 20th and 21st.
            int validStartDay;

            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (dayOfWeek)
            {
                case DayOfWeek.Wednesday:
                    validStartDay = 20;
                    break;
                case DayOfWeek.Thursday:
                    validStartDay = 19;
                    break;
                case DayOfWeek.Friday:
                    validStartDay = 18;
                    break;
                case DayOfWeek.Saturday:
                    validStartDay = 17;
                    break;
                case DayOfWeek.Sunday:
                    validStartDay = 16;
                    break;
                case DayOfWeek.Monday:
                    validStartDay = 15;
                    break;
                case DayOfWeek.Tuesday:
                    validStartDay = 14;
                    break;
                // DayOfWeek has only seven named values, so this branch is reached only by a cast
                // out of that range.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return validStartDay;
        }

        /// <summary>
        /// Gets the valid end day.
        /// </summary>
        /// <param name="dayOfWeek">The day of week.</param>
        /// <returns>System.Int32.</returns>
        public static int GetValidEndDay(DayOfWeek dayOfWeek)
        {
            var startDay = GetValidStartDay(dayOfWeek);

            // The window is always exactly two days. For example, a start of 14 gives an end of
            // 15.
            return startDay + 1;
        }

        #endregion
    }
}
