/*
 * Logs one sent mail message to an address, with optional links to a reservation, reservation
 * code, summary player or user, plus sent and opened times.
 */
using System;
using System.Net.Mail;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IMailMessageLog
    {
        Guid Id { get; set; }
        
        Guid MailMessageId { get; set; }

        MailMessage MailMessage { get; set; }

        Guid? FacilitySessionReservationId { get; set; }

        IFacilitySessionReservation FacilitySessionReservation { get; set; }

        Guid? ReservationCodeId { get; set; }

        IReservationCode ReservationCode { get; set; }

        Guid? FacilitySessionSummaryPlayerId { get; set; }

        IFacilitySessionSummaryPlayer FacilitySessionSummaryPlayer { get; set; }

        int? UserId { get; set; }

        IUser User { get; set; }

        Guid LoookupIdentity { get; set; }

        string Address { get; set; }

        DateTime SentDateTime { get; set; }

        /// <summary>
        /// Nullable, so a logged message can have no opened time.
        /// </summary>
        DateTime? OpenedDateTime { get; set; }
    }
}
