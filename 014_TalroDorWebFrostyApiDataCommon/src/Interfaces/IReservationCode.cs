using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// A code that holds a number of places in a facility session for its owner's group.
    /// </summary>
    public interface IReservationCode
    {
        Guid Id { get; set; }

        string Code { get; set; }

        int ReservationQuantity { get; set; }

        int OwnerId { get; set; }

        Guid FacilitySessionId { get; set; }

        Guid OrderItemId { get; set; }

        DateTime SessionDate { get; set; }

        DateTime ReservedOnDateTime { get; set; }

        string EmailAddress { get; set; }

        string PhoneNumber { get; set; }
    }
}
