using System;
using System.Collections.Generic;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    /// <summary>
    /// An order line on the wire, with the coupon codes applied to it and the reservation it pays
    /// for, if any.
    /// </summary>
    public class OrderItemTransportModel
    {
        public OrderItemTransportModel()
        {
            AppliedCoupons = new List<string>();
        }

        public OrderItem OrderItem { get; set; }
        public List<string> AppliedCoupons { get; set; }
        public Guid? FacilitySessionReservationId { get; set; }
    }
}
