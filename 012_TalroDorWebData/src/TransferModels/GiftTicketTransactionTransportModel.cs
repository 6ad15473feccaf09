/*
 * Links a gift ticket transaction time to its order id and number.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class GiftTicketTransactionTransportModel
    {
        public DateTime TransactionDateTime { get; set; }

        public Guid OrderId { get; set; }

        public int OrderNumber { get; set; }
    }
}
