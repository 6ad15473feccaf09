/*
 * Checks a reservation's local session date through a subclass hook. CheckComplete rejects a null
 * reservation. Otherwise it stores the reservation, the game mode and the date part of
 * SessionDateLocal in protected properties, then calls CheckCompleteOn, which reads those
 * properties. The properties therefore hold values only once CheckComplete has run, and each call
 * overwrites the values from the previous one.
 */
using System;
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data.Models.Achievements
{
    /// <summary>
    /// Represents a <see cref="ReservationAchievement"/> that is only obtainable within a specified holiday date time range.
    /// </summary>
    /// <seealso cref="TalroDor.Web.Data.Models.Achievements.ReservationAchievement" />
    public abstract class BaseHolidayReservationAchievement : ReservationAchievement
    {
        protected BaseHolidayReservationAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, SessionMode sessionMode) : base(type, category, description, score, parentType, sessionMode)
        {
        }

        /// <summary>
        /// Set only by CheckComplete, so it holds the last reservation checked and the instance
        /// keeps that state between calls.
        /// </summary>
        protected ReservationAchievementTransportModel Reservation { get; private set; }
        protected GameModeType GameModeType { get; private set; }
        protected DateTime ReservationDate { get; private set; }

        public override bool CheckComplete(ReservationAchievementTransportModel reservation, GameModeType gameMode)
        {
            if (reservation == null)
            {
                return false;
            }

            Reservation = reservation;
            GameModeType = gameMode;
            // .Date drops the time of day, so subclasses can compare the result directly against a
            // midnight holiday date.
            ReservationDate = reservation.SessionDateLocal.Date;
            return CheckCompleteOn();
        }

        /// <summary>
        /// Runs only after Reservation, GameModeType and ReservationDate have been set for the
        /// current call.
        /// </summary>
        protected abstract bool CheckCompleteOn();
    }
}
