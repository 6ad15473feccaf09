/*
 * Log entry for one copy of a MailMessage sent to an address. It records the copy's status, an
 * error reason, sent and opened times, and optional links to a reservation, a reservation code, a
 * session summary player and a user.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class MailMessageLog
    {
        public MailMessageLog()
        {
            Id = Guid.NewGuid();
            // SentDateTime defaults to the UTC moment the log object is built. It reflects the
            // real send time only when the entry is created at sending or the value is
            // overwritten.
            SentDateTime = DateTime.UtcNow;
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("MailMessage")]
        public Guid MailMessageId { get; set; }
        public virtual MailMessage MailMessage { get; set; }

        [ForeignKey("FacilitySessionReservation")]
        public Guid? FacilitySessionReservationId { get; set; }
        public virtual FacilitySessionReservation FacilitySessionReservation { get; set; }

        [ForeignKey("ReservationCode")]
        public Guid? ReservationCodeId { get; set; }
        public virtual ReservationCode ReservationCode { get; set; }

        [ForeignKey("FacilitySessionSummaryPlayer")]
        public Guid? FacilitySessionSummaryPlayerId { get; set; }
        public virtual FacilitySessionSummaryPlayer FacilitySessionSummaryPlayer { get; set; }

        [ForeignKey("User")]
        public int? UserId { get; set; }
        public virtual User User { get; set; }

        public Guid LoookupIdentity { get; set; }

        public string Address { get; set; }

        public MessageStatus MessageStatus { get; set; }

        /// <summary>
        /// Why the copy was not sent, when MessageStatus is Error.
        /// </summary>
        public string Message { get; set; }

        public DateTime SentDateTime { get; set; }

        /// <summary>
        /// Nullable, unlike SentDateTime, so an unopened copy can have no value.
        /// </summary>
        public DateTime? OpenedDateTime { get; set; }
    }
}
