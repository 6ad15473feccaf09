/*
 * Turns one order transport model into a view model for an order history entry, copying its fields
 * once in the constructor. Most properties read and write through the base class's
 * GetValue/SetValue keyed by a property expression. Id, FacilityId, AppliedGiftCards and
 * OrderItems are plain auto-properties outside that storage. The command passed in is stored so
 * each entry carries the action used to select it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;

using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class OrderHistoryViewModel : BaseViewModel<OrderHistoryViewModel>
    {
        #region Constructor

        /// <summary>
        /// The model, its Facility, OrderItems and Transactions collections are all dereferenced
        /// here, so none may be null or construction throws.
        /// </summary>
        public OrderHistoryViewModel(OrderTransportModel orderTransportModel, ICommand selectOrderHistoryCommand)
        {
            // Copies the items into a new list, so adding or removing entries here leaves the
            // model's collection unchanged, though the item objects themselves are shared.
            this.OrderItems = new List<OrderItemTransportModel>(orderTransportModel.OrderItems);
            this.OrderNumber = orderTransportModel.OrderNumber;
            this.Total = orderTransportModel.Total;
            this.SelectOrderHistoryCommand = selectOrderHistoryCommand;
            this.DateTime = orderTransportModel.DateTimeLocal;
            this.DiscountAmount = orderTransportModel.DiscountAmount;
            // True only for an exact Refunded status; any other status gives false regardless of
            // whether RefundedDateTime holds a value.
            this.IsRefunded = orderTransportModel.Status == OrderStatus.Refunded;
            this.RefundedDateTime = orderTransportModel.RefundedDateTime;
            this.PrimaryTransactionType = orderTransportModel.GetPrimaryTransactionType();
            this.FacilityId = orderTransportModel.Facility.Id;
            this.Id = orderTransportModel.Id;
            this.LastFourDigits = orderTransportModel.GetLastFourCreditCardDigits();
            // Select is deferred, so this stores a query over the model's collection that reruns
            // on each enumeration and reflects later changes to it.
            this.Transactions = orderTransportModel.Transactions.Select(x => x.Transaction);
            // Keeps the model's own sequence reference rather than a copy.
            this.AppliedGiftCards = orderTransportModel.AppliedGiftCards;
            this.OwnerUserName = orderTransportModel.OwnerUserName;
        }

        #endregion

        #region Properties

        public Guid Id { get; set; }

        public int OrderNumber
        {
            get { return this.GetValue(c => c.OrderNumber); }
            set { this.SetValue(c => c.OrderNumber, value); }
        }

        public decimal Total
        {
            get { return this.GetValue(c => c.Total); }
            set { this.SetValue(c => c.Total, value); }
        }

        public decimal DiscountAmount
        {
            get { return this.GetValue(c => c.DiscountAmount); }
            set { this.SetValue(c => c.DiscountAmount, value); }
        }

        public DateTime DateTime
        {
            get { return this.GetValue(c => c.DateTime); }
            set { this.SetValue(c => c.DateTime, value); }
        }

        public bool IsRefunded
        {
            get { return this.GetValue(c => c.IsRefunded); }
            set { this.SetValue(c => c.IsRefunded, value); }
        }

        public DateTime? RefundedDateTime
        {
            get { return this.GetValue(c => c.RefundedDateTime); }
            set { this.SetValue(c => c.RefundedDateTime, value); }
        }

        public string LastFourDigits
        {
            get { return this.GetValue(c => c.LastFourDigits); }
            set { this.SetValue(c => c.LastFourDigits, value); }
        }

        public IEnumerable<Transaction> Transactions
        {
            get { return this.GetValue(c => c.Transactions); }
            set { this.SetValue(c => c.Transactions, value); }
        }
        
        /// <summary>
        /// Unlike the surrounding properties, assigning this bypasses the base class's SetValue
        /// storage.
        /// </summary>
        public IEnumerable<GiftCardTransportModel> AppliedGiftCards { get; set; }

        public ICommand SelectOrderHistoryCommand
        {
            get { return this.GetValue(c => c.SelectOrderHistoryCommand); }
            set { this.SetValue(c => c.SelectOrderHistoryCommand, value); }
        }

        public List<OrderItemTransportModel> OrderItems { get; set; }

        public TransactionType PrimaryTransactionType
        {
            get { return this.GetValue(c => c.PrimaryTransactionType); }
            set { this.SetValue(c => c.PrimaryTransactionType, value); }
        }

        public string OwnerUserName
        {
            get { return this.GetValue(c => c.OwnerUserName); }
            set { this.SetValue(c => c.OwnerUserName, value); }
        }

        /// <summary>
        /// Taken from the order's Facility, so it is fixed at construction unless set directly.
        /// </summary>
        public Guid FacilityId { get; set; }

        #endregion
    }
}
