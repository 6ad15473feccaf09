/*
 * Search result for a single gift ticket, carrying its order id, redeem code, ticket counts,
 * purchaser email and transactions. It also carries the endpoint used to resend the gift-ticket
 * email.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class SessionTicketSearchTransportModel : DatabaseOperationResult
    {
        public SessionTicketSearchTransportModel()
        {
            // Both constructors set the resend URL, because the gift-ticket constructor chains to
            // this one first.
            ResendEmailUrl = "https://api.example" + "/api/v1/Emails/SendGiftTicket";
        }

        public SessionTicketSearchTransportModel(GiftTicket giftTicket, IEnumerable<GiftTicketTransactionTransportModel> transactions) : this()
        {
            Transactions = transactions;
            // giftTicket.OrderItem must be loaded, or this line throws.
            OrderId = giftTicket.OrderItem.OrderId;
            RedeemCode = giftTicket.RedeemCode;
            TicketsIssued = giftTicket.TicketsIssued;
            TicketsRemaining = giftTicket.TicketsRemaining;
            PurchaserEmail = giftTicket.PurchaserEmail;
        }

        public IEnumerable<GiftTicketTransactionTransportModel> Transactions { get; set; }

        public Guid OrderId { get; set; }

        public string RedeemCode { get; set; }

        public int TicketsIssued { get; set; }

        public int TicketsRemaining { get; set; }

        public string PurchaserEmail { get; set; }

        public string ResendEmailUrl { get; set; }
    }
}
