using System;

namespace PelbeNo.Common
{
    /// <summary>
    /// This class represents a timespan with a start and end date that possibly also has an inclusiveness on the two ends of the date that can
    /// be inclusive or exclusive.
    /// </summary>
    public class Period
    {
        #region Properties
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public bool StartDateTimeInclusive { get; set; }
        public bool EndDateTimeInclusive { get; set; }
        #endregion

        #region Constructor
        public Period(DateTime startDateTime, DateTime endDateTime, bool startDateTimeInclusive, bool endDateTimeInclusive)
        {

            // Equal start and end pass this check. Both ends exclusive then gives a period that
            // contains nothing. The property setters skip this check.
            if (startDateTime > endDateTime)
            {
                throw new InvalidOperationException("startDateTime can not be later than endDateTime");
            }

            StartDateTime = startDateTime;
            EndDateTime = endDateTime;
            StartDateTimeInclusive = startDateTimeInclusive;
            EndDateTimeInclusive = endDateTimeInclusive;
        }

        /// <summary>
        /// Both ends exclusive: start and end are outside, any instant strictly between is inside.
        /// Comparison uses ticks only and ignores DateTime.Kind.
        /// </summary>
        public bool IsDateInPeriod(DateTime dateTime)
        {
            return (dateTime > StartDateTime && dateTime < EndDateTime)
                   || (dateTime == StartDateTime && StartDateTimeInclusive)
                   || (dateTime == EndDateTime && EndDateTimeInclusive);
        }

        #endregion
    }
}
