/*
 * Drives a refund dialog for one order and reports the result back to the shared OrderViewModel.
 * The two public constructors fill per-tender totals and processed card lists, either from the
 * live order's applied payments or from a completed order's transaction history.
 * ApplyRefundCommand sends split refunds to the order view model. Other refunds also post a
 * RefundRequest to the web API on a thread-pool worker. On success the worker updates the receipt,
 * opens the cash drawer when cash is due back, prints, and clears the order on the UI thread.
 * IsRefunded is written through to OrderViewModel, so both objects share that flag.
 */
using TalroDor.Desktop.ViewModels.Printers;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;
using Transaction = TalroDor.Web.Data.Models.Transaction;

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Utility;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Bindable state is kept by BaseViewModel through GetValue and SetValue. The extra selectors
    /// given to SetValue name dependent properties that are notified along with the changed one.
    /// </summary>
    public class RefundViewModel : BaseViewModel<RefundViewModel>
    {
        #region Private fields

        /// <summary>
        /// The order this dialog refunds. It supplies payments and takes the IsRefunded and
        /// IsRefundOpen flags, and ClearOrder on success.
        /// </summary>
        private readonly OrderViewModel OrderViewModel;
        private readonly IWebApiService _webApiService;
        /// <summary>
        /// FacilityId, OrderId and UserId are fixed at construction and copied into the
        /// RefundRequest.
        /// </summary>
        private readonly Guid FacilityId;
        private readonly Guid OrderId;
        private readonly ReceiptViewModel ReceiptViewModel;
        private readonly int UserId;

        #endregion

        #region Private constructors

        /// <summary>
        /// Both public constructors chain here with this(), so the web service and the commands
        /// exist before any property is set. ApplyRefundCommand can run only while CanApplyRefund
        /// is true.
        /// </summary>
        private RefundViewModel()
        {
            _webApiService = Container.GetObject<IWebApiService>();
            ApplyRefundCommand = new RelayCommand(x => ApplyRefund(), x => CanApplyRefund);
            CancelRefundCommand = new RelayCommand(x => CancelRefund());
        }
        
        public RefundViewModel(
            OrderViewModel order,            
            bool isSplitPaymentRefund,
            int userId) : this()
        {
            OrderViewModel = order;
            FacilityId = order.FacilityId;
            OrderId = order.Id;
            UserId = userId;
            IsSplitPaymentRefund = isSplitPaymentRefund;
            ReceiptViewModel = order.ReceiptViewModel;
            // The IsRefunded setter also writes OrderViewModel.IsRefunded, so this line writes the
            // order's own value back to it.
            IsRefunded = order.IsRefunded;
            // RefundTotal counts only processed payments, but the per-tender totals below count
            // every applied payment. Processed cash of 10 plus an unprocessed card payment of 5
            // gives RefundTotal 10 and CreditCardTransactionTotal 5.
            RefundTotal = order.AppliedPayments.Where(x => x.HasProcessed).Sum(x => x.Total);
            HasCreditCardTransaction = order.AppliedPayments.Any(x =>
                x.TransactionType == TransactionType.CREDIT_CARD || x.TransactionType == TransactionType.DEBIT_CARD);
            CreditCardTransactionTotal = order.AppliedPayments.Where(x =>
                x.TransactionType == TransactionType.CREDIT_CARD || x.TransactionType == TransactionType.DEBIT_CARD)
                    .Sum(x => x.Total);
            HasCashTransaction = order.AppliedPayments.Any(x => x.TransactionType == TransactionType.CASH);
            CashTransactionTotal = order.AppliedPayments.Where(x => x.TransactionType == TransactionType.CASH).Sum(x => x.Total);
            HasGiftCardTransaction = order.AppliedPayments.Any(x => x.TransactionType == TransactionType.GIFT_CARD);
            GiftCardTransactionTotal = order.AppliedPayments.Where(x => x.TransactionType == TransactionType.GIFT_CARD).Sum(x => x.Total);
            // Only processed card and gift card payments are listed.
            CreditCardTransactions = new ObservableCollection<CreditCardPaymentViewModel>(order.AppliedPayments.OfType<CreditCardPaymentViewModel>().Where(x => x.HasProcessed));
            GiftCardTransactions = new ObservableCollection<GiftCardPaymentViewModel>(order.AppliedPayments.OfType<GiftCardPaymentViewModel>().Where(x => x.HasProcessed));
        }

        //Refund from OrderHistoryViewModel
        public RefundViewModel(
            OrderViewModel orderViewModel,
            OrderHistoryViewModel completedOrder,
            ReceiptViewModel receiptViewModel,
            int userId) : this()
        {
            // IDs and totals come from the history record, while IsRefunded and the processed card
            // lists still come from the live orderViewModel.
            OrderViewModel = orderViewModel;
            FacilityId = completedOrder.FacilityId;
            OrderId = completedOrder.Id;
            UserId = userId;
            // Refunds from history are never split refunds, so a reason is needed before
            // ApplyRefundCommand can run.
            IsSplitPaymentRefund = false;
            ReceiptViewModel = receiptViewModel;
            IsRefunded = orderViewModel.IsRefunded;
            // Here RefundTotal is the order total from history, not a sum of its transactions.
            RefundTotal = completedOrder.Total;
            HasCreditCardTransaction = completedOrder.Transactions.Any(x =>
                x.Type == TransactionType.CREDIT_CARD || x.Type == TransactionType.DEBIT_CARD);
            CreditCardTransactionTotal = completedOrder.Transactions.Where(x =>
                    x.Type == TransactionType.CREDIT_CARD || x.Type == TransactionType.DEBIT_CARD)
                .Sum(x => x.Amount);
            HasCashTransaction = completedOrder.Transactions.Any(x => x.Type == TransactionType.CASH);
            CashTransactionTotal = completedOrder.Transactions.Where(x => x.Type == TransactionType.CASH).Sum(x => x.Amount);
            HasGiftCardTransaction = completedOrder.Transactions.Any(x => x.Type == TransactionType.GIFT_CARD);
            GiftCardTransactionTotal = completedOrder.Transactions.Where(x => x.Type == TransactionType.GIFT_CARD).Sum(x => x.Amount);
            CreditCardTransactions = new ObservableCollection<CreditCardPaymentViewModel>(orderViewModel.AppliedPayments.OfType<CreditCardPaymentViewModel>().Where(x => x.HasProcessed));
            GiftCardTransactions = new ObservableCollection<GiftCardPaymentViewModel>(orderViewModel.AppliedPayments.OfType<GiftCardPaymentViewModel>().Where(x => x.HasProcessed));
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Setting this also notifies IsReasonVisible and copies the value into
        /// OrderViewModel.IsRefunded.
        /// </summary>
        public bool IsRefunded { 
            get { return GetValue<bool>(c => c.IsRefunded); }
            set
            {
                SetValue(c => c.IsRefunded, value, c => c.IsReasonVisible);
                OrderViewModel.IsRefunded = value;

            }
        }
        public bool IsRefundAttempted { 
            get { return GetValue<bool>(c => c.IsRefundAttempted); }
            set { SetValue(c => c.IsRefundAttempted, value); }
        }
        public bool IsRefundSuccessful { 
            get { return GetValue<bool>(c => c.IsRefundSuccessful); }
            // Notifies RefundSuccessMessage, which switches between the success and declined
            // texts.
            set { SetValue(c => c.IsRefundSuccessful, value, c => c.RefundSuccessMessage); }
        }
        /// <summary>
        /// Formats RefundTotal with the current culture's currency format.
        /// </summary>
        public string RefundAmountDisplay => $"{DisplayResources.Refund}: {RefundTotal:C}";
        public decimal RefundTotal {
            get { return GetValue<decimal>(c => c.RefundTotal); }
            set { SetValue(c => c.RefundTotal, value); }
        }
        public string RefundReason { 
            get { return GetValue<string>(c => c.RefundReason); }
            set
            {
                // Notifies CanApplyRefund so the apply command's enabled state can follow the
                // typed reason.
                SetValue(c => c.RefundReason, value,c => c.CanApplyRefund);
            } 
        }
        public string RefundSuccessMessage => IsRefundSuccessful ? DisplayResources.RefundWasSuccessful : DisplayResources.RefundWasDeclined;
        public string RefundStatus { 
            get { return GetValue<string>(c => c.RefundStatus); }
            set { SetValue(c => c.RefundStatus, value); }
        }
        public bool IsLoading { 
            get { return GetValue<bool>(c => c.IsLoading); }
            set { SetValue(c => c.IsLoading, value); }
        }
        public bool IsSplitPaymentRefund { 
            get { return GetValue<bool>(c => c.IsSplitPaymentRefund); }
            set { SetValue(c => c.IsSplitPaymentRefund, value, c => c.IsReasonVisible); }
        }
        /// <summary>
        /// The reason field shows only for a full-order refund that has not been done yet.
        /// </summary>
        public bool IsReasonVisible => !IsSplitPaymentRefund && !IsRefunded;
        public ObservableCollection<CreditCardPaymentViewModel> CreditCardTransactions {
            get { return GetValue<ObservableCollection<CreditCardPaymentViewModel>>(c => c.CreditCardTransactions); }
            set { SetValue(c => c.CreditCardTransactions, value); }
        }        
        public ObservableCollection<GiftCardPaymentViewModel> GiftCardTransactions {
            get { return GetValue<ObservableCollection<GiftCardPaymentViewModel>>(c => c.GiftCardTransactions); }
            set { SetValue(c => c.GiftCardTransactions, value); }
        }

        public bool HasCreditCardTransaction { 
            get { return GetValue<bool>(c => c.HasCreditCardTransaction); }
            set { SetValue(c => c.HasCreditCardTransaction, value); }
        }
        public decimal CreditCardTransactionTotal { 
            get { return GetValue<decimal>(c => c.CreditCardTransactionTotal); }
            set { SetValue(c => c.CreditCardTransactionTotal, value); }
        }
        public bool HasGiftCardTransaction { 
            get { return GetValue<bool>(c => c.HasGiftCardTransaction); }
            set { SetValue(c => c.HasGiftCardTransaction, value); }
        }
        public decimal GiftCardTransactionTotal { 
            get { return GetValue<decimal>(c => c.GiftCardTransactionTotal); }
            set { SetValue(c => c.GiftCardTransactionTotal, value); }
        }
        public bool HasCashTransaction { 
            get { return GetValue<bool>(c => c.HasCashTransaction); }
            set { SetValue(c => c.HasCashTransaction, value); }
        }
        public decimal CashTransactionTotal { 
            get { return GetValue<decimal>(c => c.CashTransactionTotal); }
            set { SetValue(c => c.CashTransactionTotal, value); }
        }
        public ICommand ApplyRefundCommand { 
            get { return GetValue<ICommand>(c => c.ApplyRefundCommand); }
            set { SetValue(c => c.ApplyRefundCommand, value); }
        }
        public ICommand CancelRefundCommand { 
            get { return GetValue<ICommand>(c => c.CancelRefundCommand); }
            set { SetValue(c => c.CancelRefundCommand, value); }
        }
        /// <summary>
        /// An empty or null reason blocks a full refund. A reason of a single space still counts,
        /// since only null and empty are rejected. Split refunds need no reason.
        /// </summary>
        public bool CanApplyRefund => !string.IsNullOrEmpty(RefundReason) || IsSplitPaymentRefund;

        #endregion

        #region Private methods

        /// <summary>
        /// Only closes the dialog through the order's flag. No refund state here is reset.
        /// </summary>
        private void CancelRefund()
        {
            OrderViewModel.IsRefundOpen = false;
        }

        private void ApplyRefund()
        {
            if (IsSplitPaymentRefund)
                ConfirmRefundSplitPayment();
            else
                ConfirmRefundOrder();
        }
        #endregion
        /// <summary>
        /// The receipt is updated before OrderViewModel.ConfirmRefundSplitPayment runs.
        /// ConfirmRefundOrder passes false so that the web response, not this method, sets the
        /// result flags.
        /// </summary>
        public void ConfirmRefundSplitPayment(bool updateStatus = true)
        {
            IsLoading = true;
            ReceiptViewModel.UpdateReceipt(OrderViewModel);
            OrderViewModel.ConfirmRefundSplitPayment();

            // If any payment is still saved in barracks, the method returns before the status or
            // any result flag is set.
            if (OrderViewModel.AppliedPayments.Any(x => x.IsSavedInBarracks))
                return;
            
            RefundStatus = DisplayResources.SplitPaymentRefunded;
            if (updateStatus)
            {
                IsRefundAttempted = true;
                IsRefundSuccessful = true;
                IsRefunded = true;
                // IsRefunded = true on the line above already set OrderViewModel.IsRefunded to
                // true. This line then sets it back to false.
                OrderViewModel.IsRefunded = false;
                IsLoading = false;
            }
        }

        public void ConfirmRefundOrder()
        {
            // When at least one payment is not saved in barracks, the split path runs first
            // without updating status, before the whole order is sent to the server.
            if (OrderViewModel.AppliedPayments.Any(x => !x.IsSavedInBarracks))
                ConfirmRefundSplitPayment(false);

            IsLoading = true;
            var request = new RefundRequest
            {
                FacilityId = FacilityId,
                OrderId = OrderId,
                ManagerCode = UserId.ToString(),
                RefundReason = RefundReason,
            };

            // The request and the success steps run on a pool thread. Property changes there
            // happen off the UI thread, and only ClearOrder is marshalled back.
            ThreadPool.QueueUserWorkItem(async x =>
            {
                var response = await _webApiService.PostRefundOrder(request);
                if (response.Successful)
                {
                    IsRefunded = true;
                    // RefundedDateTime is stored in UTC and shown in local time in the status text
                    // below.
                    OrderViewModel.RefundedDateTime = DateTime.UtcNow;
                    IsRefundSuccessful = true;
                    // The status puts RefundTotal in currency format and the refund time as
                    // month/day/year on a 12-hour clock with AM/PM.
                    RefundStatus = DisplayResources.RefundSuccessDescription.FormatWith(RefundTotal.ToString("C"), OrderViewModel.RefundedDateTime.Value.ToLocalTime().ToString("MM/dd/yyyy h:mm tt"));
                    ReceiptViewModel.UpdateReceipt(OrderViewModel);
                    // Every cash payment is added to CashChange, starting from its current value.
                    // With cash payments of 20 and 5 and CashChange at 0, it becomes 25 and the
                    // drawer opens.
                    foreach (var payment in OrderViewModel.AppliedPayments)
                    {
                        if (payment.TransactionType == TransactionType.CASH)
                            ReceiptViewModel.CashChange += payment.Total;
                    }
                    if (ReceiptViewModel.CashChange > 0)
                    {
                        ReceiptPrinterHelper.OpenCashDrawer(null);
                    }
                    // Printing comes after the receipt update and the CashChange totals, so the
                    // printed receipt includes them.
                    ReceiptPrinterHelper.PrintReceipt(ReceiptViewModel);
                    OrderViewModel.ShowSplitPaymentAdorner = false;
                    OrderViewModel.IsPaymentOpen = false;
                    // ClearOrder runs on the UI thread and is awaited, so it finishes before
                    // IsRefundAttempted and IsLoading are set below.
                    await UiThread.Invoke(() =>
                    {
                        OrderViewModel.ClearOrder();
                    });
                }
                else
                {
                    IsRefundSuccessful = false;
                
                    // The server's message is preferred. Without one, a generic error naming the
                    // order number is shown.
                    RefundStatus =  response.Message ?? DisplayResources.RefundError.FormatWith(OrderViewModel.OrderNumber);
                }

                // Both outcomes mark the refund as attempted and end loading, which lets the view
                // show RefundStatus.
                IsRefundAttempted = true;
                IsLoading = false;
            });
        }
    }
}
