/*
 * Carries the order status and payment source to record against one reservation, identified by its
 * id; the constructor sets all three values, and each stays publicly settable.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class MarkPaidReservationTransportModel
    {
        public MarkPaidReservationTransportModel(OrderStatus orderStatus, Guid facilitySessionReservationId, TransactionPaymentSource transactionPaymentSource)
        {
            OrderStatus = orderStatus;
            FacilitySessionReservationId = facilitySessionReservationId;
            TransactionPaymentSource = transactionPaymentSource;
        }

        public OrderStatus OrderStatus { get; set; }

        public Guid FacilitySessionReservationId { get; set; }

        public TransactionPaymentSource TransactionPaymentSource { get; set; }
    }
}
