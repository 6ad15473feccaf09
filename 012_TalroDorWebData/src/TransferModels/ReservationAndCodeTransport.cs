/*
 * Flattens a booking for a session day into one record, from either a reservation code or an
 * existing reservation. Both public constructors first run the private one, which copies the
 * session fields. Each then fills the facility, player and code fields from its own source by
 * walking navigation properties, so those related objects must be loaded.
 */
using TalroDor.Web.Data.Models;
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class ReservationAndCodeTransport
    {
        public ReservationAndCodeTransport(ReservationCode reservationCode, Player player, FacilitySessionDayTransportModel sessionDay)
            : this(sessionDay)
        {
            FacilityId = reservationCode.FacilitySession.FacilityField.FacilityId;
            PlayerId = player.UserId;
            PlayerUserName = player.User.UserName;
            // A code-based entry is always marked as a code and carries the code text and the
            // number of reservations it covers.
            IsReservationCode = true;
            ReservationCode = reservationCode.Code;
            ReservationCodeQuantity = reservationCode.ReservationQuantity;
        }

        public ReservationAndCodeTransport(FacilitySessionReservation reservation, FacilitySessionDayTransportModel sessionDay)
            : this(sessionDay)
        {
            FacilityId = reservation.FacilitySession.FacilityField.FacilityId;
            PlayerId = reservation.PlayerId;
            PlayerUserName = reservation.Player.User.UserName;
            // A reservation counts as code-based when it has a code id. Only then is the code's
            // quantity read, so the linked ReservationCode must be loaded in that case.
            // ReservationCode, the code text, is not set by this constructor.
            IsReservationCode = reservation.ReservationCodeId.HasValue;
            if(IsReservationCode)
            {
                ReservationCodeQuantity = reservation.ReservationCode.ReservationQuantity;
            }
        }

        private ReservationAndCodeTransport(FacilitySessionDayTransportModel sessionDay)
        {
            SessionId = sessionDay.SessionId;
            SessionDateTime = sessionDay.SessionDateTime;
            SessionDateTimeLocal = sessionDay.SessionDateTimeLocal;
            SessionName = sessionDay.Name;
            SessionTypeDisplayName = sessionDay.SessionTypeDisplayName;
            CanReserve = sessionDay.CanReserve;
        }

        public Guid FacilityId { get; set; }
        public Guid SessionId { get; set; }
        public DateTime SessionDateTime { get; set; }
        public DateTime SessionDateTimeLocal { get; set; }
        public string SessionTypeDisplayName { get; set; }
        public string SessionName { get; set; }

        public int PlayerId { get; set; }
        public string PlayerUserName { get; set; }
        public bool IsReservationCode { get; set; }
        public string ReservationCode { get; set; }
        public int ReservationCodeQuantity { get; set; }
        public bool CanReserve { get; set; }
    }
}
