/*
 * CheckComplete copies the reservation, game mode and its local session date and time into
 * protected properties, then calls the subclass's CheckCompleteOn, which reads those properties. A
 * null reservation returns false before anything is stored. UpdateDescription turns
 * ValidStartDate, ValidEndDate and ValidExtraDates into readable text for the description's
 * placeholder, so subclasses must set these before Description is first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    /// <summary>
    /// Base for reservation achievements that depend on when the session takes place.
    /// </summary>
    public abstract class BaseHolidayReservationAchievement : ReservationAchievement
    {
        protected BaseHolidayReservationAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, SessionMode sessionMode) : base(type, category, description, score, parentType, sessionMode)
        {
            // Starts empty so that UpdateDescription can call Any on it without a null check.
            ValidExtraDates = new List<DateTime>();
        }

        protected ReservationAchievementTransportModel Reservation { get; private set; }
        protected GameModeType GameModeType { get; private set; }
        protected DateTime ReservationDate { get; private set; }
        protected DateTime ReservationDateTime { get; private set; }
        protected DateTime? ValidStartDate { get; set; }
        protected DateTime? ValidEndDate { get; set; }
        protected List<DateTime> ValidExtraDates { get; set; }

        public override bool CheckComplete(ReservationAchievementTransportModel reservation, GameModeType gameMode)
        {
            // Returns early, leaving the properties from the previous call in place.
            if (reservation == null) return false;
            Reservation = reservation;
            GameModeType = gameMode;
            ReservationDateTime = reservation.SessionDateLocal;
            // Date keeps only the calendar day, so subclasses can compare days while
            // ReservationDateTime keeps the time of day.
            ReservationDate = reservation.SessionDateLocal.Date;
            return CheckCompleteOn();
        }

        /// <summary>
        /// Runs only after CheckComplete has filled Reservation, GameModeType, ReservationDate and
        /// ReservationDateTime.
        /// </summary>
        protected abstract bool CheckCompleteOn();

        protected override void UpdateDescription()
        {
            var descDates = new List<string>();
            // The "/" in these patterns is .NET's culture date separator, so the output follows
            // the current culture.
            var fmt = "MM/dd";

            if (ValidStartDate != null && ValidEndDate != null)
            {
                // Adds the year only when either bound falls outside the current year.
                if (ValidStartDate.Value.Year != DateTime.Now.Year || ValidEndDate.Value.Year != DateTime.Now.Year) fmt = "MM/dd/yyyy";
                var dayCount = ValidEndDate.Value - ValidStartDate.Value;
                // A span of up to two days lists every day: start 12/24 and end 12/26 gives a
                // TotalDays of 2 and yields "12/24, 12/25, 12/26"; a negative span or a longer one
                // falls through to the "start - end" form.
                if (dayCount.TotalDays <= 2 && dayCount.TotalDays >= 0)
                {
                    var dates = Enumerable.Range(0, 1 + ValidEndDate.Value.Subtract(ValidStartDate.Value).Days)
                        .Select(offset => ValidStartDate.Value.AddDays(offset))
                        .ToArray();
                    descDates.Add(string.Join(", ", dates.Select(x => x.ToString(fmt)).ToArray()));
                }
                else
                {
                    descDates.Add(ValidStartDate.Value.ToString(fmt) + " - " + ValidEndDate.Value.ToString(fmt));
                }
            }

            if (ValidExtraDates.Any())
            {
                // Can switch to the year format after the range has already been written, so extra
                // dates and the range may appear in different formats.
                if (ValidExtraDates.Any(x => x.Year != DateTime.Now.Year)) fmt = "MM/dd/yyyy";
                descDates.AddRange(ValidExtraDates.Select(x => x.ToString(fmt)));
            }

            var desc = string.Join(", ", descDates);

            // Fills the subclass template with the joined date text; the base call then formats
            // the result once more with an empty string.
            Description = string.Format(Description, desc);
            base.UpdateDescription();
        }
    }
}
