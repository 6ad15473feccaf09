/*
 * Reservation record tying an owner, a facility session and an order item together under a
 * generated code. Its contact fields, email and phone, are used for mail logs.
 */
using TalroDor.Web.Common.Attributes;
using System;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class ReservationCode : IReservationCode
    {
        /// <summary>
        /// Length passed to the code generator for each new reservation.
        /// </summary>
        public const int MaxCodeSize = 5;

        /// <summary>
        /// Every new instance gets a fresh Guid, a generated code, and the current UTC time as its
        /// reservation time, so loaded rows overwrite these values.
        /// </summary>
        public ReservationCode()
        {
            Id = Guid.NewGuid();
            Code = UniqueCodeHelper.Generate(MaxCodeSize);
            ReservedOnDateTime = DateTime.UtcNow;
        }

        [Key]
        public Guid Id { get; set; }

        [RequiredLocalized]
        public string Code { get; set; }

        public int ReservationQuantity { get; set; }

        [ForeignKey("Owner")]
        public int OwnerId { get; set; }

        public User Owner { get; set; }

        /// <summary>
        /// Non-nullable, so every reservation must point at a session and, below, an order item.
        /// </summary>
        [ForeignKey("FacilitySession")]
        public Guid FacilitySessionId { get; set; }

        public FacilitySession FacilitySession { get; set; }

        [ForeignKey("OrderItem")]
        public Guid OrderItemId { get; set; }

        public OrderItem OrderItem { get; set; }

        [DataType(DataType.Date)]
        public DateTime SessionDate { get; set; }

        public DateTime ReservedOnDateTime { get; set; }

        public string Notes { get; set; }

        public string EmailAddress { get; set; }

        public string PhoneNumber { get; set; }

        public virtual System.Collections.Generic.ICollection<MailMessageLog> MailMessageLogs { get; set; }
    }
}
