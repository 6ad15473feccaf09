/*
 * Runs one point-of-sale order from cart to payment and refund. Adding or removing items triggers
 * CalculateTotals, which works out subtotal, discount and tax and spreads cent rounding across the
 * items. Cash, gift card, free and card-terminal payments each put a BasePaymentViewModel into
 * AppliedPayments through ReplaceAppliedPayment, then call ProcessTransaction. ProcessTransaction
 * either records a partial payment and opens another split entry, or turns the order into an
 * OrderTransportModel and posts it to the web API on a worker thread. Terminal calls use the
 * shared PosLink instance and set TerminalHasControl around each ProcessTrans. A second
 * constructor rebuilds a paid order from history for reprinting or refunding.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Helpers;
using TalroDor.Data;
using TalroDor.Data.SQL;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Printers;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using POSLink;
using PelbeNo.Common;
using Container = PelbeNo.Common.Container;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.Web.Common.Helpers;
using PelbeNo.Windows;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Services;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Linq;
using TalroDor.Common.Services;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Stored properties go through the base class's GetValue and SetValue. The trailing
    /// expressions in each SetValue call name the derived properties tied to that value, such as
    /// Total, RemainingTotal and the display strings. A new computed property that depends on a
    /// stored value has to be added to those lists alongside the existing ones.
    /// </summary>
    public class OrderViewModel : BaseViewModel<OrderViewModel>
    {
        /// <summary>
        /// Taken from the shared container rather than the constructor arguments, and used only for
        /// the receipt-email success and error messages.
        /// </summary>
        private readonly INotificationService _notificationSerivce;
        private readonly IWebApiService _webApiService;
        private readonly ILicenseProvider _licenseProvider;
        /// <summary>
        /// Written as OwnerId in the order transport when ActiveUser is null.
        /// </summary>
        private const int GuestUserId = 1000000;
        /// <summary>
        /// Set as the DiscountId of any order item that carries an applied gift-ticket coupon when
        /// the order is converted for posting.
        /// </summary>
        private readonly Guid _extremeAutoGiftTicketDiscountId = new Guid("E6F69DA7-5F33-43B5-B057-CE0462F206CF");

        #region Constructors

        /// <summary>
        /// Builds an empty order for the given user and shift. FacilityId here comes from the
        /// computer settings, while ToOrderTransportModel takes the facility from the customer
        /// record instead. membershipInventoryItem can be null; CreateMembershipOrderItemViewModel
        /// then returns null and no membership line is added.
        /// </summary>
        public OrderViewModel(ILicenseProvider licenseProvider, ReceiptViewModel receiptViewModel, Shift activeShift, PointOfSalesEmployeeViewModel activeUser, Action<bool> setInactivityTimer, InventoryItemViewModel membershipInventoryItem)
        {
            _notificationSerivce = Container.GetObject<INotificationService>();
            _webApiService = Container.GetObject<IWebApiService>();
            _licenseProvider = licenseProvider;
            FacilityId = _licenseProvider.GetComputerSettings().FacilityId;
            ReceiptViewModel = receiptViewModel;
            ActiveShift = activeShift;
            ActiveUser = activeUser;
            SetInactivityTimer = setInactivityTimer;
            Cashier = ActiveUser.FullDisplayName;
            MembershipInventoryItem = membershipInventoryItem;

            // Starts with a placeholder payment of unknown type. The cash, gift card and terminal
            // paths replace it with a concrete payment through ReplaceAppliedPayment.
            CurrentPaymentProcessingViewModel = new BasePaymentViewModel(PayForSplitPaymentCommand, DeleteSplitPaymentCommand, TransactionType.Unknown);
            OrderItemViewModels = new ObservableCollection<OrderItemViewModel>();
            CashDenominations = new ObservableCollection<CashDenominationViewModel>();
            GiftCardViewModels = new ObservableCollection<GiftCardViewModel>();
            AppliedPayments = new ObservableCollection<BasePaymentViewModel>();

            SelectCashDenominationCommand = new RelayCommand(x => OnSelectedCashDenomination((CashDenominationViewModel)x));
            CancelCashEntryCommand = new RelayCommand(x => ShowCalculator = false);

            // One reused "other amount" entry. AssignCashDenominations re-adds this same instance
            // each time it rebuilds the list, so a value typed into the calculator lives on this
            // object.
            OtherAmountDenomination = new CashDenominationViewModel(SelectCashDenominationCommand, DeleteSplitPaymentCommand, PayForSplitPaymentCommand);
            ApplyOtherAmountCommand = new RelayCommand(x => OnApplyOtherAmount());

            // CanUseTerminal is always true, so the terminal button is never disabled by this
            // check.
            SelectTerminalCommand = new RelayCommand(x => OnSelectTerminalCommand(), x => CanUseTerminal);
            SelectGiftCardCommand = new RelayCommand(x => OnSelectGiftCardPayment(true));
            CancelGiftCardCommand = new RelayCommand(x => OnSelectGiftCardPayment(false));
            SubmitGiftCardCommand = new RelayCommand(x => OnSubmitGiftCardCommand());

            // Disabled while WaitingOnBarracks is set, so the payment display can't be closed, and
            // the order cleared, while the order post is still running.
            CloseCurrentPaymentDisplayCommand = new RelayCommand(x => OnCloseCurrentPaymentDisplayCommand(), x => !WaitingOnBarracks);
            PrintReceiptCommand = new RelayCommand(x => OnPrintReceipt());
            EmailReceiptCommand = new RelayCommand(x => OnEmailReceipt());
            ShowSplitPaymentCommand = new RelayCommand(x => OnShowSplitPaymentCommand());
            DeleteOrderItemCommand = new RelayCommand(x => OnDeleteOrderItem((OrderItemViewModel)x));
            VerifyGiftCardCommand = new RelayCommand(x => OnVerifyGiftCardCommand());

            AddSplitPaymentCommand = new RelayCommand(x => OnAddSplitPaymentCommand());
            // CanExecute blocks a split entry with no amount, and blocks paying when the split
            // entries already add up to more than the order total.
            PayForSplitPaymentCommand = new RelayCommand(x => OnPayForSplitPaymentCommand((BasePaymentViewModel)x), x => CanPaySplitPayment((BasePaymentViewModel)x));
            // Only an unprocessed entry can be deleted, and never when it is the last one in
            // AppliedPayments.
            DeleteSplitPaymentCommand = new RelayCommand(x => OnDeleteSplitPaymentCommand((BasePaymentViewModel)x), x => CanDeleteSplitPayment((BasePaymentViewModel)x));
            CancelSplitPaymentCommand = new RelayCommand(x => OnCancelSplitPaymentCommand(), x => CanCancelSplitPayment);

            RefundSplitPaymentCommand = new RelayCommand(x => OnRefundSplitPaymentCommand(), x => CanRefundSplitPayment);
            CloseRefundCommand = new RelayCommand(x => CloseRefund());

            ApplyCustomPriceCommand = new RelayCommand(x => OnApplyCustomPrice());
            CancelCustomPriceCommand = new RelayCommand(x => OnCancelCustomPrice());
            // Async command, because updating the card awaits a web API call after the terminal
            // has tokenized the card.
            UpdateMembershipCreditCardCommand = new AsyncRelayCommand(x => OnUpdateMembershipCreditCardCommand((OrderItemViewModel)x));

            AddMembershipCommand = new RelayCommand((x => OnAddMembershipCommand((OrderItemViewModel)x)));
            RemoveMembershipCommand = new RelayCommand((x => OnRemoveMembershipCommand((OrderItemViewModel)x)));
            HideSingleMembershipPerOrderCommand = new RelayCommand(x => OnHideSingleMembershipPerOrderCommand());
        }

        /// <summary>
        /// Rebuilds a completed order from history in a paid state, so it can be reprinted or
        /// refunded. No membership inventory item is passed, so membership lines can't be created
        /// on it.
        /// </summary>
        public OrderViewModel(ILicenseProvider licenseProvider, OrderHistoryViewModel completedOrder, ReceiptViewModel receiptViewModel, Shift activeShift, decimal facilityTaxPercentage, PointOfSalesEmployeeViewModel activeUser, Action<bool> setInactivityTimer)
            : this(licenseProvider, receiptViewModel, activeShift, activeUser, setInactivityTimer, null)
        {
            // Set before CalculateTotals so the recomputed Tax and per-item AllocatedTax use the
            // facility rate.
            FacilityTaxPercentage = facilityTaxPercentage;
            foreach (var item in completedOrder.OrderItems)
            {
                // Items are created without a PropertyChanged subscription, so changing them later
                // does not trigger CalculateTotals.
                OrderItemViewModels.Add(new OrderItemViewModel(completedOrder.Id, item));
            }

            // HasPaid makes CanPay false and makes AddNewOrderItem return early. Complete mode
            // makes IsPaymentComplete and CanRefund reachable.
            HasPaid = true;
            PaymentProcessingMode = LoadingControlMode.Complete;
            DiscountAmount = completedOrder.DiscountAmount;
            DateTime = completedOrder.DateTime;
            OrderNumber = completedOrder.OrderNumber;
            IsRefunded = completedOrder.IsRefunded;
            RefundedDateTime = completedOrder.RefundedDateTime;
            PrimaryTransactionType = completedOrder.PrimaryTransactionType;
            FacilityId = completedOrder.FacilityId;
            Id = completedOrder.Id;
            LastFourDigits = completedOrder.LastFourDigits;
            // CalculateTotals recomputes SubTotal, DiscountAmount and Tax from the loaded items,
            // replacing the DiscountAmount copied above.
            CalculateTotals();
            // Payments are rebuilt after the totals so that RemainingTotal and the split flags
            // refer to the final Total.
            CreateAppliedTransactions(completedOrder);
            Cashier = completedOrder.OwnerUserName;
            // The receipt and refund models are built last, once the totals, payments and cashier
            // name match the stored order.
            ReceiptViewModel.UpdateReceipt(this);
            RefundViewModel = new RefundViewModel(this, completedOrder, ReceiptViewModel, ActiveUser.UserId);
        }
        #endregion

        #region Properties

        public Action<bool> SetInactivityTimer { get; set; }

        public Guid Id { get; set; }

        public Guid FacilityId { get; set; }

        public string ToggleTaxExemptDisplay => IsTaxExempt
                ? DisplayResources.RemoveTaxExempt
                : DisplayResources.ApplyTaxExempt;

        /// <summary>
        /// Setting it also reports FacilityTaxPercentage as changed, because that getter reads zero
        /// while exempt. Tax itself follows only once CalculateTotals runs, as ToggleTaxExempt
        /// does.
        /// </summary>
        public bool IsTaxExempt
        {
            get => GetValue<bool>(c => c.IsTaxExempt);
            private set => SetValue(c => c.IsTaxExempt, value, c => c.FacilityTaxPercentage, c => c.ToggleTaxExemptDisplay);
        }

        /// <summary>
        /// Returns zero while tax exempt, so every tax computation that reads this property drops
        /// to zero. Code that needs the stored facility rate whatever the exemption, such as new
        /// order items, reads it with GetValue directly.
        /// </summary>
        public decimal FacilityTaxPercentage
        {
            get => IsTaxExempt
                ? decimal.Zero
                : GetValue<decimal>(c => c.FacilityTaxPercentage);
            set => SetValue(c => c.FacilityTaxPercentage, value);
        }

        public string FacilityPhoneNumber { get; set; }

        public RefundViewModel RefundViewModel
        {
            get => GetValue<RefundViewModel>(c => c.RefundViewModel);
            set => SetValue(c => c.RefundViewModel, value);
        }

        public ObservableCollection<OrderItemViewModel> OrderItemViewModels
        {
            get => GetValue<ObservableCollection<OrderItemViewModel>>(c => c.OrderItemViewModels);
            set => SetValue(c => c.OrderItemViewModels, value);
        }

        public ObservableCollection<GiftCardViewModel> GiftCardViewModels
        {
            get => GetValue<ObservableCollection<GiftCardViewModel>>(c => c.GiftCardViewModels);
            set => SetValue(c => c.GiftCardViewModels, value);
        }

        public ObservableCollection<CashDenominationViewModel> CashDenominations
        {
            get => GetValue<ObservableCollection<CashDenominationViewModel>>(c => c.CashDenominations);
            set => SetValue(c => c.CashDenominations, value);
        }

        public ObservableCollection<BasePaymentViewModel> AppliedPayments
        {
            get => GetValue<ObservableCollection<BasePaymentViewModel>>(c => c.AppliedPayments);
            set => SetValue(c => c.AppliedPayments, value);
        }

        public string SubTotalDisplay => DisplayResources.SubTotal + ": " + CurrencyHelper.FormatCurrency(SubTotal);
        public string DiscountTotalDisplay => DisplayResources.Discount + ": " + CurrencyHelper.FormatCurrency(DiscountAmount);
        public string TaxTotalDisplay => DisplayResources.Tax + ": " + CurrencyHelper.FormatCurrency(Tax);
        public string TotalDisplay => DisplayResources.Total + ": " + CurrencyHelper.FormatCurrency(Total);
        public string RemainingTotalDisplay => DisplayResources.RemainingBalance + ": " + CurrencyHelper.FormatCurrency(RemainingTotal);
        public string RemainingUnallocatedTotalDisplay => DisplayResources.RemainingUnallocatedBalance + ": " + CurrencyHelper.FormatCurrency(RemainingUnallocatedTotal);
        /// <summary>
        /// Change comes from the receipt model, which FinalizeCurrentPayment refreshes after each
        /// payment.
        /// </summary>
        public string ChangeDisplay => DisplayResources.ChangeDue + ": " + CurrencyHelper.FormatCurrency(ReceiptViewModel.CashChange);

        /// <summary>
        /// Shows the amount of the payment currently being taken, which in split mode is one split
        /// entry rather than the whole order.
        /// </summary>
        public string CurrentPaymentProcessingChargeDisplay => (IsSplitPayment ? DisplayResources.SplitPaymentTotal : DisplayResources.Total) + ": " + CurrencyHelper.FormatCurrency(CurrentPaymentProcessingViewModel.Total);

        /// <summary>
        /// Receipt mode shows nothing. After a full or partial payment it shows the change due.
        /// Otherwise it shows the amount being charged now.
        /// </summary>
        public string TotalDueDisplay
        {
            get
            {
                if (PaymentProcessingMode == LoadingControlMode.Receipt)
                    return string.Empty;

                return IsPaymentComplete || IsPartialPaymentComplete ? ChangeDisplay : CurrentPaymentProcessingChargeDisplay;
            }
        }

        /// <summary>
        /// Clamped at zero and rounded half away from zero. For example, SubTotal 20.00, Tax 1.40
        /// and DiscountAmount 5.00 give 16.40, while a discount of 30.00 gives 0.
        /// </summary>
        public decimal Total => Math.Round(Math.Max(decimal.Zero, SubTotal + Tax - DiscountAmount), 2, MidpointRounding.AwayFromZero);
        /// <summary>
        /// Only processed payments count, and the result never goes below zero. A 50.00 order with
        /// 20.00 processed leaves 30.00. Once the order is complete this returns the full Total.
        /// </summary>
        public decimal RemainingTotal => IsPaymentComplete ? Total : Math.Max(decimal.Zero, Total - AppliedPayments.Where(x => x.HasProcessed).Sum(x => x.Total));
        /// <summary>
        /// Counts every entry, processed or not, and may go negative. On a 50.00 order, entries of
        /// 30.00 and 25.00 give -5.00, which makes CanPaySplitPayment false.
        /// </summary>
        public decimal RemainingUnallocatedTotal => Total - AppliedPayments.Sum(x => x.Total);
        /// <summary>
        /// A non-empty Id marks an order already saved with earlier payments. ProcessTransaction
        /// then posts to the complete-partial-order endpoint. Deleting any item resets Id to empty.
        /// </summary>
        public bool IsPartiallyPaidOrder => Id != Guid.Empty;

        public int OrderNumber
        {
            get => GetValue<int>(c => c.OrderNumber);
            set => SetValue(c => c.OrderNumber, value, c => c.OrderNumberDisplay);
        }

        public string OrderNumberDisplay => $"{DisplayResources.Order} #: {OrderNumber}";

        public DateTime DateTime
        {
            get => GetValue<DateTime>(c => c.DateTime);
            set => SetValue(c => c.DateTime, value);
        }

        public decimal SubTotal
        {
            get => GetValue<decimal>(c => c.SubTotal);
            set => SetValue(c => c.SubTotal, value, c => c.SubTotalDisplay, c => c.Total, x => x.RemainingTotal, c => c.TotalDisplay, c => c.CanPay, c => c.TotalDueDisplay, c => c.ChangeDisplay, c => c.RefundViewModel.RefundAmountDisplay, c => c.CanRefundSplitPayment, c => c.CanCancelSplitPayment);
        }

        public decimal TaxableSubTotal
        {
            get => GetValue<decimal>(c => c.TaxableSubTotal);
            set => SetValue(c => c.TaxableSubTotal, value);
        }

        public decimal Tax
        {
            get => GetValue<decimal>(c => c.Tax);
            set => SetValue(c => c.Tax, value, c => c.Tax, c => c.Total, c => c.RemainingTotal, c => c.TotalDisplay, c => c.TaxTotalDisplay, c => c.CanPay, c => c.TotalDueDisplay, c => c.ChangeDisplay, c => c.RefundViewModel.RefundAmountDisplay, c => c.RemainingUnallocatedTax);
        }

        public decimal DiscountAmount
        {
            get => GetValue<decimal>(c => c.DiscountAmount);
            set => SetValue(c => c.DiscountAmount, value, c => c.DiscountAmount, c => c.Total, c => c.RemainingTotal, c => c.TotalDisplay, c => c.CanPay, c => c.TotalDueDisplay, c => c.ChangeDisplay, c => c.RefundViewModel.RefundAmountDisplay, c => c.DiscountTotalDisplay);
        }

        /// <summary>
        /// Sum of the payments flagged IsSavedInBarracks, recomputed on every CalculateTotals.
        /// </summary>
        public decimal PreviousPaymentAmount
        {
            get => GetValue<decimal>(c => c.PreviousPaymentAmount);
            set => SetValue(c => c.PreviousPaymentAmount, value, c => c.Total, c => c.RemainingTotal, c => c.TotalDisplay, c => c.CanPay, c => c.TotalDueDisplay, c => c.ChangeDisplay, c => c.RefundViewModel.RefundAmountDisplay, c => c.DiscountTotalDisplay);
        }

        /// <summary>
        /// Either a positive total or any discount allows paying. An order fully covered by
        /// discounts, with Total clamped to 0, can still be checked out; a zero total then gets the
        /// single zero denomination that goes through ProcessFreeTransaction.
        /// </summary>
        public bool CanPay => (Total > decimal.Zero || DiscountAmount > decimal.Zero) && !IsRefunded && !HasPaid;

        public ICommand SelectCashDenominationCommand
        {
            get => GetValue<ICommand>(c => c.SelectCashDenominationCommand);
            set => SetValue(c => c.SelectCashDenominationCommand, value);
        }

        public ICommand CancelCashEntryCommand
        {
            get => GetValue<ICommand>(c => c.CancelCashEntryCommand);
            set => SetValue(c => c.CancelCashEntryCommand, value);
        }

        public ICommand ApplyOtherAmountCommand
        {
            get => GetValue<ICommand>(c => c.ApplyOtherAmountCommand);
            set => SetValue(c => c.ApplyOtherAmountCommand, value);
        }

        public ICommand SelectTerminalCommand
        {
            get => GetValue<ICommand>(c => c.SelectTerminalCommand);
            set => SetValue(c => c.SelectTerminalCommand, value);
        }

        public ICommand CloseCurrentPaymentDisplayCommand
        {
            get => GetValue<ICommand>(c => c.CloseCurrentPaymentDisplayCommand);
            set => SetValue(c => c.CloseCurrentPaymentDisplayCommand, value);
        }

        public ICommand SelectGiftCardCommand
        {
            get => GetValue<ICommand>(c => c.SelectGiftCardCommand);
            set => SetValue(c => c.SelectGiftCardCommand, value);
        }

        public ICommand CancelGiftCardCommand
        {
            get => GetValue<ICommand>(c => c.CancelGiftCardCommand);
            set => SetValue(c => c.CancelGiftCardCommand, value);
        }

        public ICommand PrintReceiptCommand
        {
            get => GetValue<ICommand>(c => c.PrintReceiptCommand);
            set => SetValue(c => c.PrintReceiptCommand, value);
        }

        public ICommand EmailReceiptCommand
        {
            get => GetValue<ICommand>(c => c.EmailReceiptCommand);
            set => SetValue(c => c.EmailReceiptCommand, value);
        }

        public ICommand DeleteOrderItemCommand
        {
            get => GetValue<ICommand>(c => c.DeleteOrderItemCommand);
            set => SetValue(c => c.DeleteOrderItemCommand, value);
        }

        public ICommand VerifyGiftCardCommand
        {
            get => GetValue<ICommand>(c => c.VerifyGiftCardCommand);
            set => SetValue(c => c.VerifyGiftCardCommand, value);
        }

        public ICommand SubmitGiftCardCommand
        {
            get => GetValue<ICommand>(c => c.SubmitGiftCardCommand);
            set => SetValue(c => c.SubmitGiftCardCommand, value);
        }

        public ICommand ShowSplitPaymentCommand
        {
            get => GetValue<ICommand>(c => c.ShowSplitPaymentCommand);
            set => SetValue(c => c.ShowSplitPaymentCommand, value);
        }

        public ICommand PayForSplitPaymentCommand
        {
            get => GetValue<ICommand>(c => c.PayForSplitPaymentCommand);
            set => SetValue(c => c.PayForSplitPaymentCommand, value);
        }

        public ICommand DeleteSplitPaymentCommand
        {
            get => GetValue<ICommand>(c => c.DeleteSplitPaymentCommand);
            set => SetValue(c => c.DeleteSplitPaymentCommand, value);
        }

        public ICommand AddSplitPaymentCommand
        {
            get => GetValue<ICommand>(c => c.AddSplitPaymentCommand);
            set => SetValue(c => c.AddSplitPaymentCommand, value);
        }

        public ICommand CancelSplitPaymentCommand
        {
            get => GetValue<ICommand>(c => c.CancelSplitPaymentCommand);
            set => SetValue(c => c.CancelSplitPaymentCommand, value);
        }

        public ICommand RefundSplitPaymentCommand
        {
            get => GetValue<ICommand>(c => c.RefundSplitPaymentCommand);
            set => SetValue(c => c.RefundSplitPaymentCommand, value);
        }

        public ICommand ApplyCustomPriceCommand
        {
            get => GetValue<ICommand>(c => c.ApplyCustomPriceCommand);
            set => SetValue(c => c.ApplyCustomPriceCommand, value);
        }

        public ICommand CancelCustomPriceCommand
        {
            get => GetValue<ICommand>(c => c.CancelCustomPriceCommand);
            set => SetValue(c => c.CancelCustomPriceCommand, value);
        }

        public ICommand CloseRefundCommand
        {
            get => GetValue<ICommand>(c => c.CloseRefundCommand);
            set => SetValue(c => c.CloseRefundCommand, value);
        }

        public ICommand RefundOrderCommand
        {
            get => GetValue<ICommand>(c => c.RefundOrderCommand);
            set => SetValue(c => c.RefundOrderCommand, value);
        }

        public ICommand UpdateMembershipCreditCardCommand
        {
            get => GetValue<ICommand>(c => c.UpdateMembershipCreditCardCommand);
            set => SetValue(c => c.UpdateMembershipCreditCardCommand, value);
        }

        public ICommand AddMembershipCommand
        {
            get => GetValue<ICommand>(c => c.AddMembershipCommand);
            set => SetValue(c => c.AddMembershipCommand, value);
        }

        public ICommand RemoveMembershipCommand
        {
            get => GetValue<ICommand>(c => c.RemoveMembershipCommand);
            set => SetValue(c => c.RemoveMembershipCommand, value);
        }

        public ICommand HideSingleMembershipPerOrderCommand
        {
            get => GetValue<ICommand>(c => c.HideSingleMembershipPerOrderCommand);
            set => SetValue(c => c.HideSingleMembershipPerOrderCommand, value);
        }

        public bool ShowCalculator
        {
            get => GetValue<bool>(c => c.ShowCalculator);
            set => SetValue(c => c.ShowCalculator, value);
        }

        public CashDenominationViewModel OtherAmountDenomination
        {
            get => GetValue<CashDenominationViewModel>(c => c.OtherAmountDenomination);
            set => SetValue(c => c.OtherAmountDenomination, value);
        }

        public string PaymentProcessingDisplayMessage
        {
            get => GetValue<string>(c => c.PaymentProcessingDisplayMessage);
            set => SetValue(c => c.PaymentProcessingDisplayMessage, value);
        }

        public bool ShowProcessingPaymentAdorner
        {
            get => GetValue<bool>(c => c.ShowProcessingPaymentAdorner);
            // The old value is read first so the follow-up runs only on a real change. Hiding the
            // adorner after a completed payment closes the display, which clears the order. The
            // close call sets this property to false again, but that second set is no change, so
            // it doesn't recurse.
            set
            {
                var hasChanged = ShowProcessingPaymentAdorner != value;
                SetValue(c => c.ShowProcessingPaymentAdorner, value);

                if (hasChanged && !ShowProcessingPaymentAdorner && IsPaymentComplete)
                {
                    ShowSendReceiptEmail = false;
                    OnCloseCurrentPaymentDisplayCommand();
                }
            }
        }

        public bool ShowGiftCardPaymentAdorner
        {
            get => GetValue<bool>(c => c.ShowGiftCardPaymentAdorner);
            set => SetValue(c => c.ShowGiftCardPaymentAdorner, value);
        }

        public bool IsPaymentOpen
        {
            get => GetValue<bool>(c => c.IsPaymentOpen);
            // When payments already saved on the server exist, opening payment forces split mode
            // and shows the split panel. Outside split mode, the current payment is reset to the
            // full order Total whenever this is set, open or closed.
            set
            {
                if (AppliedPayments.Any(x => x.HasProcessed && x.Total > decimal.Zero && x.IsSavedInBarracks))
                {
                    if (value && !IsPaymentOpen)
                        ShowSplitPaymentAdorner = true;
                    IsSplitPayment = true;
                }

                if (!IsSplitPayment)
                {
                    CurrentPaymentProcessingViewModel.Total = Total;
                    OnPropertyChanged(c => c.TotalDueDisplay);
                }

                // DisableOrderChanges depends on this flag, so item editing locks as soon as
                // payment opens.
                SetValue(c => c.IsPaymentOpen, value, c => c.DisableOrderChanges);
            }
        }

        public bool IsRefundOpen
        {
            get => GetValue<bool>(c => c.IsRefundOpen);
            set => SetValue(c => c.IsRefundOpen, value);
        }

        public bool CanRetryTerminalPayment
        {
            get => GetValue<bool>(c => c.CanRetryTerminalPayment);
            set => SetValue(c => c.CanRetryTerminalPayment, value);
        }

        public LoadingControlMode PaymentProcessingMode
        {
            get => GetValue<LoadingControlMode>(c => c.PaymentProcessingMode);
            set => SetValue(c => c.PaymentProcessingMode, value, c => c.IsPaymentComplete, c => c.CurrentPaymentCompleteDisplay, c => c.CanRefund, c => c.DisableOrderChanges);
        }

        /// <summary>
        /// Also switches the inactivity timer off while the terminal owns the transaction and back
        /// on afterwards. OnCloseCurrentPaymentDisplayCommand polls this flag to keep cancelling
        /// the terminal.
        /// </summary>
        public bool TerminalHasControl
        {
            get => GetValue<bool>(c => c.TerminalHasControl);
            set
            {
                SetValue(c => c.TerminalHasControl, value);
                SetInactivityTimer(!value);
            }
        }

        public bool ShowSendReceiptEmail
        {
            get => GetValue<bool>(c => c.ShowSendReceiptEmail);
            set => SetValue(c => c.ShowSendReceiptEmail, value, c => c.CurrentPaymentCompleteDisplay);
        }
        public string ReceiptEmailAddress
        {
            get => GetValue<string>(c => c.ReceiptEmailAddress);
            set => SetValue(c => c.ReceiptEmailAddress, value);
        }

        public BasePaymentViewModel CurrentPaymentProcessingViewModel
        {
            get => GetValue<BasePaymentViewModel>(c => c.CurrentPaymentProcessingViewModel);
            set => SetValue(c => c.CurrentPaymentProcessingViewModel, value);
        }

        /// <summary>
        /// The confirm button reads Submit while the email box is open, Done after a full or
        /// partial payment, and Cancel otherwise.
        /// </summary>
        public string CurrentPaymentCompleteDisplay
        {
            get
            {
                if (ShowSendReceiptEmail)
                    return DisplayResources.Submit;

                return IsPaymentComplete || PaymentProcessingMode == LoadingControlMode.PartialComplete ? DisplayResources.Done : DisplayResources.Cancel;
            }
        }

        public bool IsPaymentComplete => PaymentProcessingMode == LoadingControlMode.Complete;
        public bool IsPartialPaymentComplete => PaymentProcessingMode == LoadingControlMode.PartialComplete;
        public ReceiptViewModel ReceiptViewModel { get; set; }

        public bool HasPaid
        {
            get => GetValue<bool>(c => c.HasPaid);
            set => SetValue(c => c.HasPaid, value, c => c.CanRefund, c => c.DisableOrderChanges);
        }

        public bool IsRefunded
        {
            get => GetValue<bool>(c => c.IsRefunded);
            set => SetValue(c => c.IsRefunded, value, c => c.CanRefund, c => c.DisableOrderChanges);
        }

        public bool IsNotRefunded => !IsRefunded;

        public DateTime? RefundedDateTime
        {
            get => GetValue<DateTime?>(c => c.RefundedDateTime);
            set => SetValue(c => c.RefundedDateTime, value);
        }

        public string LastFourDigits
        {
            get => GetValue<string>(c => c.LastFourDigits);
            set => SetValue(c => c.LastFourDigits, value, c => c.CardEndingDisplay);
        }

        public TransactionType PrimaryTransactionType
        {
            get => GetValue<TransactionType>(c => c.PrimaryTransactionType);
            set => SetValue(c => c.PrimaryTransactionType, value);
        }

        public GiftCardViewModel CurrentGiftCardViewModel
        {
            get => GetValue<GiftCardViewModel>(c => c.CurrentGiftCardViewModel);
            set => SetValue(c => c.CurrentGiftCardViewModel, value);
        }

        public string GiftCardRedemptionCode
        {
            get => GetValue<string>(c => c.GiftCardRedemptionCode);
            set => SetValue(c => c.GiftCardRedemptionCode, value);
        }

        public string GiftCardAmountRemainingAfterTransaction
        {
            get => GetValue<string>(c => c.GiftCardAmountRemainingAfterTransaction);
            set => SetValue(c => c.GiftCardAmountRemainingAfterTransaction, value);
        }

        /// <summary>
        /// Refunds need a completed, paid order with a positive total and a manager as the active
        /// user.
        /// </summary>
        public bool CanRefund => PaymentProcessingMode == LoadingControlMode.Complete && HasPaid && Total > decimal.Zero && ActiveUser.IsManager;

        /// <summary>
        /// Item edits lock during refund eligibility, after a refund, while payment is open, or
        /// while any processed, server-saved payment with an amount exists.
        /// </summary>
        public bool DisableOrderChanges => (CanRefund || IsRefunded || IsPaymentOpen) ||
                                           AppliedPayments.Any(x => x.HasProcessed && x.IsSavedInBarracks && x.Total > decimal.Zero);

        public string CardEndingDisplay => string.Format(DisplayResources.CardEndingIn, LastFourDigits);

        public bool ShowSplitPaymentAdorner
        {
            get => GetValue<bool>(c => c.ShowSplitPaymentAdorner);
            set => SetValue(c => c.ShowSplitPaymentAdorner, value);
        }

        public bool ShowCustomPriceAdorner
        {
            get => GetValue<bool>(c => c.ShowCustomPriceAdorner);
            set => SetValue(c => c.ShowCustomPriceAdorner, value);
        }

        public bool IsSplitPayment
        {
            get => GetValue<bool>(c => c.IsSplitPayment);
            // The inactivity timer is off for as long as split mode is on. The null-conditional
            // allows this setter to run even if no timer callback was supplied.
            set
            {
                SetValue(c => c.IsSplitPayment, value);
                SetInactivityTimer?.Invoke(!IsSplitPayment);
            }
        }

        /// <summary>
        /// True only while the final order post is running. It disables
        /// CloseCurrentPaymentDisplayCommand through its CanExecute.
        /// </summary>
        private bool WaitingOnBarracks
        {
            get => GetValue<bool>(c => c.WaitingOnBarracks);
            set => SetValue(c => c.WaitingOnBarracks, value);
        }

        /// <summary>
        /// Shared terminal connection. Each terminal method checks it for null and reports
        /// EmvReaderNotConnected instead of calling it.
        /// </summary>
        private PosLink PosLink => EmvHelper.Instance.PosLink;

        public OrderItemViewModel SelectedOrderItem
        {
            get => GetValue<OrderItemViewModel>(c => c.SelectedOrderItem);
            // Keeps the IsSelected flag on exactly one item: the previous selection is cleared
            // before the new one is stored and marked.
            set
            {
                if (SelectedOrderItem != null)
                {
                    SelectedOrderItem.IsSelected = false;
                }
                SetValue(c => c.SelectedOrderItem, value);
                if (value != null)
                {
                    value.IsSelected = true;
                }
            }
        }

        public InventoryItemViewModel SelectedCustomPriceInventoryItemViewModel
        {
            get => GetValue<InventoryItemViewModel>(c => c.SelectedCustomPriceInventoryItemViewModel);
            set => SetValue(c => c.SelectedCustomPriceInventoryItemViewModel, value);
        }

        public string Cashier { get; set; }

        /// <summary>
        /// Tax not yet assigned to processed payments. AssignPaymentTax caps each payment's tax at
        /// this amount, so the split payments together never carry more than the order's Tax.
        /// </summary>
        private decimal RemainingUnallocatedTax => Tax - AppliedPayments.Where(x => x.HasProcessed).Sum(x => x.AllocatedTax);

        private Shift ActiveShift { get; set; }

        private PointOfSalesEmployeeViewModel ActiveUser { get; set; }

        public InventoryItemViewModel MembershipInventoryItem { get; set; }

        public bool ShowSingleMembershipPerOrderWarning
        {
            get => GetValue<bool>(c => c.ShowSingleMembershipPerOrderWarning);
            set => SetValue(c => c.ShowSingleMembershipPerOrderWarning, value);
        }

        /// <summary>
        /// All three payment types are offered only when no item is flagged as a new member. Those
        /// orders have to go through the terminal, which adds the token request for recurring
        /// billing.
        /// </summary>
        public bool IsCashPaymentAvailable
        {
            get => OrderItemViewModels.All(x => !x.IsNewMember);
        }

        public bool IsGiftCardPaymentAvailable
        {
            get => OrderItemViewModels.All(x => !x.IsNewMember);
        }

        public bool IsSplitPaymentAvailable
        {
            get => OrderItemViewModels.All(x => !x.IsNewMember);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Ignored once the order is paid. Custom-price items are not added here: they open the
        /// custom price panel, and OnApplyCustomPrice creates the line. Other items become lines
        /// subscribed to OrderItemPropertyChanged, so changes to quantity or discount recompute the
        /// totals.
        /// </summary>
        public void AddNewOrderItem(InventoryItemViewModel inventoryItem, List<DiscountViewModel> availableDiscounts)
        {
            if (HasPaid) return;

            // A reservation can be in the cart only once, so its inventory tile is disabled as
            // soon as it is added.
            if (inventoryItem.IsReservation) inventoryItem.CanAddToCart = false;

            if (inventoryItem.AllowCustomPrice)
            {
                SelectedCustomPriceInventoryItemViewModel = inventoryItem;
                ShowCustomPriceAdorner = true;
            }
            else
            {
                // Reads the stored rate, bypassing the getter that returns zero while exempt, so
                // the item gets the facility rate even on a tax-exempt order.
                var facilityTaxPercentage = GetValue<decimal>(c => c.FacilityTaxPercentage);
                var orderItemViewModel = new OrderItemViewModel(inventoryItem, Id, facilityTaxPercentage, availableDiscounts, DeleteOrderItemCommand, UpdateMembershipCreditCardCommand);
                orderItemViewModel.PropertyChanged += OrderItemPropertyChanged;
                OrderItemViewModels.Add(orderItemViewModel);

                // An item carrying an earlier partially paid order brings that order's number and
                // Id with it. Its saved transactions are added as processed, server-saved
                // payments, which turns on split mode and locks order changes.
                if (orderItemViewModel.PartiallyPaidOrderTransactions.Any())
                {
                    OrderNumber = inventoryItem.PartiallyPaidOrderNumber.GetValueOrDefault();
                    Id = inventoryItem.PartiallyPaidOrderId ?? Guid.Empty;

                    foreach (var transaction in orderItemViewModel.PartiallyPaidOrderTransactions)
                    {
                        var transactionViewModel = ToAppliedTransaction(transaction);
                        transactionViewModel.IsSavedInBarracks = true;
                        AppliedPayments.Add(transactionViewModel);
                    }
                    OnPropertyChanged(x => x.DisableOrderChanges);
                    IsSplitPayment = true;
                }

                CalculateTotals();
            }
        }

        /// <summary>
        /// Works on a snapshot, because OnDeleteOrderItem removes entries from OrderItemViewModels
        /// while it runs.
        /// </summary>
        public void RemoveAllInventoryItems() => OrderItemViewModels.ToList().ForEach(OnDeleteOrderItem);

        /// <summary>
        /// The cashier name on a completed order is kept, so a receipt still shows who took the
        /// payment. A null user clears the name on an open order.
        /// </summary>
        public void UpdateActiveUser(PointOfSalesEmployeeViewModel activeUser)
        {
            ActiveUser = activeUser;

            if (!IsPaymentComplete)
                Cashier = activeUser?.FullDisplayName;
        }

        public void UpdateActiveShift(Shift activeShift) => ActiveShift = activeShift;

        #endregion

        #region Private Methods

        /// <summary>
        /// Only a change in quantity or discount alters the totals, so other item property changes
        /// are ignored.
        /// </summary>
        private void OrderItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<OrderItemViewModel>(c => c.Quantity) ||
                e.PropertyName == GetPropertyName<OrderItemViewModel>(c => c.DiscountAmount))
            {
                CalculateTotals();
            }
        }

        /// <summary>
        /// Rounds each item's discount to cents while tracking the running rounding error, so the
        /// rounded discounts still add up to the unrounded total. It then sets the order totals,
        /// does the same per-item tax allocation, updates saved payments and availability flags,
        /// and rebuilds the cash buttons. Every change to items, discounts, tax exemption or split
        /// selection runs through here.
        /// </summary>
        private void CalculateTotals()
        {
            var orderDiscountRoundOffError = 0.0M;

            foreach (var orderItem in OrderItemViewModels)
            {
                // Worked example: a 10.00 discount spread as 3.3333 on each of three items rounds
                // to 3.33, an error of -0.0033 each. After the second item the running error of
                // -0.0067 crosses -0.005, so that item becomes 3.34 and the error flips to
                // +0.0033. The third item brings it back near zero, and 3.33 + 3.34 + 3.33 =
                // 10.00.
                orderDiscountRoundOffError += GetRoundOffError(orderItem.UnroundedDiscountAmount, 2);
                orderItem.DiscountAmount = Math.Round(orderItem.UnroundedDiscountAmount, 2, MidpointRounding.AwayFromZero);

                if (orderDiscountRoundOffError > 0.005M || orderDiscountRoundOffError < -0.005M)
                {
                    // A positive error means the items were rounded up too much, so a cent is
                    // taken off. A negative error adds a cent. The running error moves by the same
                    // cent, so it stays within half a cent.
                    orderItem.DiscountAmount += orderDiscountRoundOffError > 0.005M ? -0.01M : 0.01M;
                    orderDiscountRoundOffError += orderDiscountRoundOffError > 0.005M ? -0.01M : 0.01M;
                }
            }

            SubTotal = OrderItemViewModels.Sum(x => x.SubTotal);
            TaxableSubTotal = OrderItemViewModels.Where(x => x.Taxable).Sum(x => x.SubTotal);
            DiscountAmount = OrderItemViewModels.Sum(x => x.DiscountAmount);

            var taxableDiscounts = OrderItemViewModels.Where(x => x.Taxable).Sum(x => x.DiscountAmount);
            // Tax is computed once on the net taxable amount. With a 0.07 rate, 100.00 taxable
            // minus 10.00 of taxable discounts gives 6.30. Non-taxable items contribute neither
            // subtotal nor discount here.
            Tax = Math.Round((TaxableSubTotal - taxableDiscounts) * FacilityTaxPercentage, 2, MidpointRounding.AwayFromZero);

            // Once split entries exist, the current payment keeps its own amount. Only an order
            // with no payment entries has its current payment follow Total.
            if (AppliedPayments.Count == 0)
                CurrentPaymentProcessingViewModel.Total = Total;
            var taxRoundOffError = 0.0M;

            foreach (var orderItem in OrderItemViewModels)
            {
                // Each item's tax is rounded separately, and the running error nudges items by a
                // cent in the same way as the discounts. This keeps the sum of AllocatedTax near
                // the order Tax computed above.
                taxRoundOffError += orderItem.Taxable ? GetRoundOffError(((orderItem.ItemPrice * orderItem.Quantity) - orderItem.DiscountAmount) * FacilityTaxPercentage, 2) : decimal.Zero;
                orderItem.AllocatedTax = orderItem.Taxable ? Math.Round(((orderItem.ItemPrice * orderItem.Quantity) - orderItem.DiscountAmount) * FacilityTaxPercentage, 2, MidpointRounding.AwayFromZero) : decimal.Zero;

                if (taxRoundOffError > 0.005M || taxRoundOffError <= -0.005M)
                {
                    orderItem.AllocatedTax += taxRoundOffError > 0.005M ? -0.01M : 0.01M;
                    taxRoundOffError += taxRoundOffError > 0.005M ? -0.01M : 0.01M;
                }
            }

            PreviousPaymentAmount = AppliedPayments.Where(x => x.IsSavedInBarracks).Sum(x => x.Total);

            OnPropertyChanged(x => x.RemainingUnallocatedTotal);
            OnPropertyChanged(x => x.RemainingUnallocatedTotalDisplay);
            OnPropertyChanged(x => x.IsGiftCardPaymentAvailable);
            OnPropertyChanged(x => x.IsCashPaymentAvailable);
            OnPropertyChanged(x => x.IsSplitPaymentAvailable);

            // Runs last because the cash buttons are based on the current payment total set above.
            AssignCashDenominations();
        }

        /// <summary>
        /// Returns rounded minus original, so a positive result means the value was rounded up. For
        /// example, 3.3333 to two places gives -0.0033.
        /// </summary>
        private decimal GetRoundOffError(decimal numberToRound, int decimalPlaces)
        {
            return Math.Round(numberToRound, decimalPlaces, MidpointRounding.AwayFromZero) - numberToRound;
        }

        /// <summary>
        /// FacilityTaxPercentage reads zero while exempt, so CalculateTotals must run after the
        /// flag flips. Applied coupons get the same flag, so their own tax follows the order.
        /// </summary>
        public void ToggleTaxExempt()
        {
            IsTaxExempt = !IsTaxExempt;
            CalculateTotals();

            var availableCoupons = OrderItemViewModels.Select(x => x.CouponViewModel).SelectMany(x => x.AppliedCoupons);
            foreach (var coupon in availableCoupons)
                coupon.IsTaxExempt = IsTaxExempt;
        }

        /// <summary>
        /// Builds the quick cash buttons for the current payment amount. A zero amount gets a
        /// single zero button, which OnSelectedCashDenomination treats as a free transaction.
        /// Otherwise the list is the "other amount" entry, the exact amount, then one rounded-up
        /// amount per bill size, skipping duplicates.
        /// </summary>
        private void AssignCashDenominations()
        {
            CashDenominations.Clear();
            if (CurrentPaymentProcessingViewModel.Total == decimal.Zero)
            {
                CashDenominations.Add(new CashDenominationViewModel(decimal.Zero, CurrentPaymentProcessingViewModel.Total, SelectCashDenominationCommand, PayForSplitPaymentCommand, DeleteSplitPaymentCommand));
            }
            else
            {
                CashDenominations.Add(OtherAmountDenomination);
                CashDenominations.Add(new CashDenominationViewModel(CurrentPaymentProcessingViewModel.Total, CurrentPaymentProcessingViewModel.Total, SelectCashDenominationCommand, PayForSplitPaymentCommand, DeleteSplitPaymentCommand));

                foreach (var shortcut in BillDenominationShortcuts)
                {
                    // A total that is already a multiple of the bill size would round to itself,
                    // which the exact-amount button already covers.
                    if (CurrentPaymentProcessingViewModel.Total % shortcut == decimal.Zero)
                        continue;

                    var denominationHalfWay = shortcut / 2;
                    // Adding half a bill before rounding takes the next multiple up. For 13.40: 14
                    // for 1s, 15 for 5s, 20 for 10s, 20 again for 20s (skipped as a duplicate), 50
                    // for 50s and 100 for 100s. The sum lands exactly on .5 only when the total is
                    // a multiple of the bill size, and that case is skipped above.
                    var denominationValue = Math.Round((CurrentPaymentProcessingViewModel.Total + denominationHalfWay) / shortcut) * shortcut;
                    if (CashDenominations.Any(x => x.DenominationValue == denominationValue))
                        continue;

                    CashDenominations.Add(new CashDenominationViewModel(denominationValue, CurrentPaymentProcessingViewModel.Total, SelectCashDenominationCommand, PayForSplitPaymentCommand, DeleteSplitPaymentCommand));
                }
            }
        }

        private static readonly List<decimal> BillDenominationShortcuts = new List<decimal>
        {
            1,
            5,
            10,
            20,
            50,
            100,
        };

        /// <summary>
        /// An "other amount" entry opens the calculator and resets its value. A zero-total entry
        /// completes the order with no payment. Any other button pays cash for its face value.
        /// </summary>
        private void OnSelectedCashDenomination(CashDenominationViewModel cashDenomination)
        {
            if (cashDenomination.ShowCalculatorOnSelect)
            {
                ShowCalculator = true;
                cashDenomination.DenominationValue = decimal.Zero;
            }
            else if (cashDenomination.Total <= decimal.Zero)
            {
                ProcessFreeTransaction();
            }
            else
                ProcessCashTransaction(cashDenomination.DenominationValue);
        }

        /// <summary>
        /// Zero or negative input leaves the calculator open. An amount below the current payment
        /// closes the calculator without paying, so 5.00 entered against 8.00 due does nothing
        /// further.
        /// </summary>
        private void OnApplyOtherAmount()
        {
            if (OtherAmountDenomination.DenominationValue <= decimal.Zero) return;
            ShowCalculator = false;

            if (OtherAmountDenomination.DenominationValue < CurrentPaymentProcessingViewModel.Total) return;
            ProcessCashTransaction(OtherAmountDenomination.DenominationValue);
        }

        /// <summary>
        /// Closing the payment panel first resets the current payment to Total when not in split
        /// mode. AssignPaymentTax then sizes its tax share before the cash entry copies it.
        /// </summary>
        private void ProcessCashTransaction(decimal denominationValue, bool hasProcessed = true)
        {
            ShowProcessingPaymentAdorner = hasProcessed;
            IsPaymentOpen = false;
            AssignPaymentTax();

            // Tendered cash below the whole order total switches to split mode. For example, 20.00
            // tendered on a 50.00 order opens the split panel for the remaining balance.
            if (denominationValue < Total)
            {
                IsSplitPayment = true;
                ShowSplitPaymentAdorner = true;
            }

            // The new cash entry takes over the current payment's slot and number in
            // AppliedPayments.
            ReplaceAppliedPayment(new CashDenominationViewModel(denominationValue, CurrentPaymentProcessingViewModel.Total, SelectCashDenominationCommand, PayForSplitPaymentCommand, DeleteSplitPaymentCommand)
            {
                HasProcessed = hasProcessed,
                AllocatedTax = CurrentPaymentProcessingViewModel.AllocatedTax,
            });

            // With hasProcessed false the entry is recorded without the processing adorner and
            // without ProcessTransaction.
            if (hasProcessed)
                ProcessTransaction();
        }
        /// <summary>
        /// Records a FreeTransactionViewModel. ToOrderTransportModel skips Free entries, so the
        /// order is posted without any payment transaction.
        /// </summary>
        private void ProcessFreeTransaction()
        {
            ShowProcessingPaymentAdorner = true;
            IsPaymentOpen = false;

            ReplaceAppliedPayment(new FreeTransactionViewModel());

            ProcessTransaction();
        }

        /// <summary>
        /// The selected split entry becomes the current payment. Because split entries exist,
        /// CalculateTotals keeps its amount and rebuilds the cash buttons for it before the payment
        /// panel opens.
        /// </summary>
        private void OnPayForSplitPaymentCommand(BasePaymentViewModel basePaymentViewModel)
        {
            CurrentPaymentProcessingViewModel = basePaymentViewModel;
            ShowSplitPaymentAdorner = false;
            IsSplitPayment = true;
            CalculateTotals();
            IsPaymentOpen = true;

        }
        /// <summary>
        /// Processed entries can't be deleted. Later entries move down one number to close the gap,
        /// so entries 1, 2 and 3 with entry 2 deleted leave 1 and 2.
        /// </summary>
        private void OnDeleteSplitPaymentCommand(BasePaymentViewModel basePaymentViewModel)
        {
            var matchingPayment = AppliedPayments.FirstOrDefault(x => x.PaymentNumber == basePaymentViewModel.PaymentNumber);
            if (matchingPayment == null)
                return;

            if (matchingPayment.HasProcessed)
                return;

            AppliedPayments.Where(x => x.PaymentNumber > matchingPayment.PaymentNumber).ForEach(x => x.PaymentNumber--);

            AppliedPayments.Remove(matchingPayment);
            // Called with null arguments only to refresh the remaining-balance and split-command
            // properties.
            BasePaymentViewModelPropertyChanged(null, null);
        }

        /// <summary>
        /// Cancelling split mode is allowed only when every entry with an amount is either
        /// unprocessed or already saved on the server.
        /// </summary>
        public bool CanCancelSplitPayment => AppliedPayments.All(x => !x.HasProcessed || x.Total == decimal.Zero || x.IsSavedInBarracks);
        public bool CanRefundSplitPayment => AppliedPayments.Any(x => x.HasProcessed && x.Total > decimal.Zero);

        /// <summary>
        /// Split mode is turned off in every case. While processed, unsaved payments with an amount
        /// remain, the panel stays as it is. Otherwise the split panel closes, and the
        /// single-payment panel reopens only when no server-saved payments exist.
        /// </summary>
        private void OnCancelSplitPaymentCommand()
        {
            IsSplitPayment = false;

            if (AppliedPayments.Any(x => x.Total > decimal.Zero && x.HasProcessed && !x.IsSavedInBarracks))
                return;

            ShowSplitPaymentAdorner = false;
            IsPaymentOpen = !AppliedPayments.Any(x => x.IsSavedInBarracks);
        }

        private void OnRefundSplitPaymentCommand()
        {
            IsSplitPayment = false;
            // The flag passed tells the refund model whether every payment is still unsaved, that
            // is, whether none were kept by an earlier partial order.
            RefundViewModel = new RefundViewModel(this, AppliedPayments.All(x => !x.IsSavedInBarracks), ActiveUser.UserId);
            IsRefundOpen = true;
        }

        /// <summary>
        /// Removes every payment not yet saved on the server and detaches its handler first. Cash
        /// amounts go back into the receipt's change so the drawer opens to return them. For
        /// example, unsaved cash of 20.00 and a card entry of 10.00 add 20.00 to CashChange, and
        /// both entries are removed.
        /// </summary>
        public void ConfirmRefundSplitPayment()
        {
            foreach (var appliedPayment in AppliedPayments.Where(x => !x.IsSavedInBarracks))
            {
                appliedPayment.PropertyChanged -= BasePaymentViewModelPropertyChanged;

                if (appliedPayment.TransactionType == TransactionType.Cash)
                    ReceiptViewModel.CashChange += appliedPayment.Total;
            }

            AppliedPayments.RemoveAll(x => !x.IsSavedInBarracks);

            if (ReceiptViewModel.CashChange > decimal.Zero)
                ReceiptPrinterHelper.OpenCashDrawer();

            // The split panel stays open only if server-saved payments remain, since those still
            // need the balance paid.
            if (!AppliedPayments.Any(x => x.IsSavedInBarracks))
                ShowSplitPaymentAdorner = false;
        }

        /// <summary>
        /// Builds the order line with the entered custom price by writing it into the inventory
        /// item's Price just long enough to construct the line. The line's AllocatedTax is seeded
        /// here and then overwritten by CalculateTotals.
        /// </summary>
        private void OnApplyCustomPrice()
        {
            ShowCustomPriceAdorner = false;
            if (SelectedCustomPriceInventoryItemViewModel == null) return;
            var savedPrice = SelectedCustomPriceInventoryItemViewModel.Price;
            SelectedCustomPriceInventoryItemViewModel.Price = SelectedCustomPriceInventoryItemViewModel.CustomPrice;

            var facilityTaxPercentage = GetValue<decimal>(c => c.FacilityTaxPercentage);
            var orderItemViewModel = new OrderItemViewModel(SelectedCustomPriceInventoryItemViewModel, Id, facilityTaxPercentage, new List<DiscountViewModel>(), DeleteOrderItemCommand, UpdateMembershipCreditCardCommand);
            orderItemViewModel.AllocatedTax = orderItemViewModel.Taxable ? orderItemViewModel.ItemPrice * FacilityTaxPercentage : decimal.Zero;
            orderItemViewModel.PropertyChanged += OrderItemPropertyChanged;
            OrderItemViewModels.Add(orderItemViewModel);

            // Only an item whose original price is under one cent gets both Price and CustomPrice
            // restored. Any other item keeps the custom amount as its Price.
            if (savedPrice < 0.01M)
                SelectedCustomPriceInventoryItemViewModel.Price = SelectedCustomPriceInventoryItemViewModel.CustomPrice = savedPrice;

            SelectedCustomPriceInventoryItemViewModel = null;
            CalculateTotals();
        }

        /// <summary>
        /// Puts CustomPrice back to Price so the next custom entry starts from the item's price.
        /// </summary>
        private void OnCancelCustomPrice()
        {
            ShowCustomPriceAdorner = false;
            SelectedCustomPriceInventoryItemViewModel.CustomPrice = SelectedCustomPriceInventoryItemViewModel.Price;
            SelectedCustomPriceInventoryItemViewModel = null;
        }

        /// <summary>
        /// Needs a player id. It asks the terminal for a card token, with the recurring-charge
        /// confirmation, and sends the tokenized card to the web API for that player. On success
        /// the stored expiration is updated and the display switches to Receipt mode, which blanks
        /// TotalDueDisplay.
        /// </summary>
        private async Task OnUpdateMembershipCreditCardCommand(OrderItemViewModel orderItem)
        {
            if (!orderItem.PlayerId.HasValue) return;
            orderItem.IsMembershipMenuOpen = false;
            PaymentProcessingMode = LoadingControlMode.Processing;
            PaymentProcessingDisplayMessage = DisplayResources.WaitingOnTerminal;
            ShowProcessingPaymentAdorner = true;

            var transactionResult = TokenizeCreditCard(true);
            var creditCardPaymentViewModel = CreditCardFromTerminalResponse(transactionResult);

            // A null result means the terminal returned no approved response, so the terminal's
            // own message is shown as the error.
            if (creditCardPaymentViewModel != null)
            {
                // No order or date is passed, so the transaction carries Guid.Empty as OrderId and
                // DateTime.MinValue.
                var transactionTransport = ToPosTransactionTransportModel(null, null, creditCardPaymentViewModel);
                var success = await _webApiService.UpdateMembershipCreditCard(orderItem.PlayerId.Value, transactionTransport);
                if (success)
                {
                    orderItem.MembershipCreditCardExpirationDate = transactionTransport.ExpirationDate;
                    PaymentProcessingMode = LoadingControlMode.Receipt;
                    PaymentProcessingDisplayMessage = "Membership Card Successfully Updated!";
                    ShowProcessingPaymentAdorner = true;
                }
            }
            else
            {
                PaymentProcessingMode = LoadingControlMode.Error;
                PaymentProcessingDisplayMessage = transactionResult.Msg;
                ShowProcessingPaymentAdorner = true;
            }
        }

        /// <summary>
        /// Only one new membership is allowed per order. Flagging a second item shows a warning
        /// instead. The item's automatic membership discount is applied only when it is worth more
        /// than its current discount, and the membership line is then added.
        /// </summary>
        private void OnAddMembershipCommand(OrderItemViewModel orderItem)
        {
            if (!orderItem.IsNewMember)
            {
                if (OrderItemViewModels.Any(x => x.IsNewMember))
                {
                    ShowSingleMembershipPerOrderWarning = true;
                    return;
                }
            }

            orderItem.IsNewMember = true;

            if (orderItem.MembershipAutoDiscountId != null && orderItem.MembershipAutoDiscountId != Guid.Empty)
            {
                var membershipDiscount = orderItem.DiscountViewModels.FirstOrDefault(x => x.Id == orderItem.MembershipAutoDiscountId);
                // For example, an automatic discount worth 5 replaces an existing 3.00 discount,
                // but not an existing 8.00 one.
                if (membershipDiscount != null && (decimal)membershipDiscount.Value > orderItem.DiscountAmount)
                {
                    orderItem.ApplyDiscount(membershipDiscount);
                }
            }

            var membershipOrderItemViewModel = CreateMembershipOrderItemViewModel(orderItem.OrderId, orderItem.FacilitySessionReservationId);
            if (membershipOrderItemViewModel != null)
                OrderItemViewModels.Add(membershipOrderItemViewModel);

            OnPropertyChanged(x => x.IsCashPaymentAvailable);
            OnPropertyChanged(x => x.IsGiftCardPaymentAvailable);
            OnPropertyChanged(x => x.IsSplitPaymentAvailable);

            CalculateTotals();
        }

        /// <summary>
        /// Clears the item's discount as well as the flag, so a discount chosen before the
        /// membership was added is not restored. The first line matching the membership inventory
        /// item is removed.
        /// </summary>
        private void OnRemoveMembershipCommand(OrderItemViewModel orderItem)
        {
            orderItem.IsNewMember = false;
            orderItem.ApplyDiscount(null);

            var membershipOrderItem = OrderItemViewModels.FirstOrDefault(x => x.InventoryItemId == MembershipInventoryItem.Id);
            if (membershipOrderItem != null)
                OrderItemViewModels.Remove(membershipOrderItem);

            OnPropertyChanged(x => x.IsCashPaymentAvailable);
            OnPropertyChanged(x => x.IsGiftCardPaymentAvailable);
            OnPropertyChanged(x => x.IsSplitPaymentAvailable);

            CalculateTotals();
        }

        /// <summary>
        /// A split entry is payable only with a positive amount, and only while the entries don't
        /// exceed the order total.
        /// </summary>
        private bool CanPaySplitPayment(BasePaymentViewModel basePaymentViewModel) => basePaymentViewModel != null && basePaymentViewModel.Total > decimal.Zero && RemainingUnallocatedTotal >= decimal.Zero;

        private bool CanDeleteSplitPayment(BasePaymentViewModel basePaymentViewModel) => basePaymentViewModel != null && !basePaymentViewModel.HasProcessed && AppliedPayments.Count > 1;

        /// <summary>
        /// Runs on the UI thread because terminal payments call this from a worker thread. While
        /// processed payments fall short of Total, the payment is finalised as partial. Once they
        /// cover it, the order is posted.
        /// </summary>
        private void ProcessTransaction()
        {
            UiThread.Invoke(() =>
            {
                if (Total > AppliedPayments.Where(x => x.HasProcessed).Sum(x => x.Total))
                {
                    PaymentProcessingMode = LoadingControlMode.PartialComplete;
                    PaymentProcessingDisplayMessage = DisplayResources.PartialPaymentComplete;

                    FinalizeCurrentPayment();

                    // For example, a 50.00 order with one processed 20.00 entry and no unprocessed
                    // entries gets a new empty entry, so the remaining 30.00 can be assigned.
                    if (Total > AppliedPayments.Where(x => x.HasProcessed).Sum(x => x.Total) && AppliedPayments.All(x => x.HasProcessed))
                        OnAddSplitPaymentCommand();
                }
                else
                {
                    // The transport is built on the UI thread, before the worker starts, so the
                    // posted order reflects the state at this moment.
                    var orderTransport = ToOrderTransportModel();
                    ShowSplitPaymentAdorner = false;

                    //We have processed everything, split payment mode is off now
                    IsSplitPayment = false;
                    WaitingOnBarracks = true;
                    // Refreshes CanExecute at once, so the close command is disabled before the
                    // post begins.
                    RelayCommand.FireCanExecuteChanged();

                    // Blocks the UI thread for 250 ms before the post is queued on the thread
                    // pool.
                    Thread.Sleep(250);
                    ThreadPool.QueueUserWorkItem(async x =>
                    {
                        // An order with a non-empty Id already holds saved payments on the server,
                        // so it is completed through the partial-order endpoint. Anything else is
                        // posted as a new order.
                        var result = IsPartiallyPaidOrder
                            ? await _webApiService.PostPosCompletePartialOrder(orderTransport)
                            : await _webApiService.PostPosOrder(orderTransport);

                        if (result.Successful)
                        {
                            // The server returns the order number and Id, which the receipt and
                            // later receipt emails use.
                            OrderNumber = result.OrderNumber;
                            Id = result.Id;
                            PaymentProcessingMode = LoadingControlMode.Complete;
                            PaymentProcessingDisplayMessage = DisplayResources.CompletedTransaction;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(result.Message))
                            {
                                PaymentProcessingMode = LoadingControlMode.Error;
                                PaymentProcessingDisplayMessage = result.Message;
                            }
                            else
                            {
                                PaymentProcessingMode = LoadingControlMode.TransactionUnsent;
                                PaymentProcessingDisplayMessage = DisplayResources.NoInternet;
                            }
                        }

                        // Runs whatever the outcome, so the receipt, cash drawer and retry flag
                        // are updated even when the post did not succeed.
                        FinalizeCurrentPayment();

                        WaitingOnBarracks = false;
                        RelayCommand.FireCanExecuteChanged();
                    });
                }
            });
        }

        /// <summary>
        /// Stamps the payment time in UTC, rebuilds the receipt from this order, and opens the cash
        /// drawer whenever cash changed hands. A receipt is printed automatically only when the
        /// default currency is CurrencyType.BitCoin.
        /// </summary>
        private void FinalizeCurrentPayment()
        {
            DateTime = DateTime.UtcNow;
            ReceiptViewModel.UpdateReceipt(this);
            OnPropertyChanged(c => c.TotalDueDisplay);

            if (ReceiptViewModel.CashChange > decimal.Zero || ReceiptViewModel.CashReceived > decimal.Zero)
                ReceiptPrinterHelper.OpenCashDrawer();

            if (CurrencyHelper.DefaultCurrency == CurrencyType.BitCoin)
            {
                ReceiptPrinterHelper.PrintReceipt(ReceiptViewModel);
            }

            CanRetryTerminalPayment = false;
        }

        public bool CanUseTerminal => true;
        /// <summary>
        /// Closes the payment panel and switches to Processing mode on the UI thread. The terminal
        /// call then runs on a thread-pool thread, because ProcessTrans blocks until the customer
        /// finishes at the reader.
        /// </summary>
        private void OnSelectTerminalCommand()
        {
            ShowProcessingPaymentAdorner = true;
            IsPaymentOpen = false;
            CanRetryTerminalPayment = false;
            PaymentProcessingMode = LoadingControlMode.Processing;

            ThreadPool.QueueUserWorkItem(s =>
            {
                AssignPaymentTax();
                // Any new-member item makes this a recurring payment: the customer confirms it on
                // the terminal, and a card token is requested.
                var transactionResult = ProcessPayment(OrderItemViewModels.Any(x => x.IsNewMember));
                ValidateTerminalResponse(transactionResult);
            });
        }

        /// <summary>
        /// Opening or closing the gift card panel both clear the previous lookup and entered code.
        /// </summary>
        private void OnSelectGiftCardPayment(bool isSelected)
        {
            ShowGiftCardPaymentAdorner = isSelected;
            CurrentGiftCardViewModel?.ClearResults();
            GiftCardRedemptionCode = string.Empty;
            GiftCardAmountRemainingAfterTransaction = "";
        }

        /// <summary>
        /// A card worth less than the order total starts split mode. The payment becomes the
        /// smaller of the remaining balance and the card value. For example, a 30.00 card on a
        /// 50.00 order with nothing paid yields a 30.00 payment, and the split panel opens for the
        /// rest.
        /// </summary>
        private void OnSubmitGiftCardCommand()
        {
            if (CurrentGiftCardViewModel == null) return;

            AssignPaymentTax();
            if (CurrentGiftCardViewModel.CurrentValue < Total)
            {
                IsSplitPayment = true;
                CurrentPaymentProcessingViewModel.Total = Math.Min(RemainingTotal, CurrentGiftCardViewModel.CurrentValue);
                ShowSplitPaymentAdorner = CurrentPaymentProcessingViewModel.Total < RemainingTotal;
                IsPaymentOpen = !ShowSplitPaymentAdorner;
                ShowProcessingPaymentAdorner = !ShowSplitPaymentAdorner;
            }
            else
            {
                IsPaymentOpen = false;
                ShowProcessingPaymentAdorner = true;
            }

            // A card whose redeem code is already among the applied gift card payments is not
            // added again. ProcessTransaction still runs below.
            if (AppliedPayments.OfType<GiftCardPaymentViewModel>().All(x => x.RedeemCode != CurrentGiftCardViewModel.RedeemCode))
                ReplaceAppliedPayment(new GiftCardPaymentViewModel(CurrentGiftCardViewModel, CurrentPaymentProcessingViewModel.Total, PayForSplitPaymentCommand, DeleteSplitPaymentCommand)
                {
                    HasProcessed = true,
                    AllocatedTax = CurrentPaymentProcessingViewModel.AllocatedTax,
                });

            ShowGiftCardPaymentAdorner = false;
            ProcessTransaction();
        }

        /// <summary>
        /// Has two roles. While the email box is open, the button sends the receipt and keeps the
        /// display up; an invalid address shows an error instead. Otherwise it closes the payment
        /// display, returns to the split panel if the order is still part paid, and clears a
        /// completed order.
        /// </summary>
        private void OnCloseCurrentPaymentDisplayCommand()
        {
            if (ShowSendReceiptEmail)
            {
                if (SmtpHelper.IsValidEmail(ReceiptEmailAddress))
                {
                    SendOrderReceipt();
                    _notificationSerivce.Success("Receipt sent to " + ReceiptEmailAddress);
                    ShowSendReceiptEmail = false;
                }
                else _notificationSerivce.Error("The provided email address is not valid " + ReceiptEmailAddress);
                return;
            }

            ShowProcessingPaymentAdorner = false;
            IsPaymentOpen = false;

            if (IsSplitPayment && !IsPaymentComplete)
                ShowSplitPaymentAdorner = true;

            if (IsPaymentComplete)
                ClearOrder();

            // Resets the mode so the next payment starts in Processing, not in the last result.
            PaymentProcessingMode = LoadingControlMode.Processing;

            // While the terminal still holds a transaction, a background loop calls CancelTrans
            // every second until ProcessTrans returns and TerminalHasControl goes false.
            if (TerminalHasControl)
            {
                ThreadPool.QueueUserWorkItem(x =>
                {
                    while (TerminalHasControl)
                    {
                        PosLink?.CancelTrans();
                        Thread.Sleep(1000);
                    }
                });
            }

            CanRetryTerminalPayment = false;
        }

        /// <summary>
        /// The web API call runs on a thread-pool thread. The display message changes to "Receipt
        /// Sent" after EmailOrderReceipt returns, without checking its result.
        /// </summary>
        private void SendOrderReceipt()
        {
            ThreadPool.QueueUserWorkItem(x =>
            {
                _webApiService.EmailOrderReceipt(new EmailOrderReceiptTransportModel
                {
                    OrderId = Id,
                    EmailAddress = ReceiptEmailAddress
                });

                PaymentProcessingDisplayMessage = "Receipt Sent";
            });
        }
        /// <summary>
        /// Refuses when no reader is connected or when a previous terminal call is still running. A
        /// recurring payment first needs the customer to press the first button on the terminal
        /// dialog. The request amount comes from the current payment's PaxReaderTotal as a string.
        /// </summary>
        private ProcessTransResult ProcessPayment(bool recurringTransaction = false)
        {
            if (PosLink == null)
                return new ProcessTransResult { Code = ProcessTransResultCode.ProcessFailure, Msg = DisplayResources.EmvReaderNotConnected };

            if (TerminalHasControl)
                return new ProcessTransResult { Code = ProcessTransResultCode.ProcessFailure, Msg = "Processing last transaction, please retry." };

            if (recurringTransaction)
            {
                PaymentProcessingMode = LoadingControlMode.Processing;
                ShowProcessingPaymentAdorner = true;
                var accepted = ShowTextBox("Accept Recurring Transaction?", "Accept $10 monthly recurring transaction for talroDor Membership?", 1, "Yes", "No");
                if (accepted.Code != ProcessTransResultCode.OK)
                {
                    return accepted;
                }
            }

            PaymentProcessingDisplayMessage = DisplayResources.WaitingOnTerminal;
            PosLink.PaymentRequest = new PaymentRequest
            {
                Amount = CurrentPaymentProcessingViewModel.PaxReaderTotal.ToString(),
                TenderType = 1,
                TransType = 2,
                ECRRefNum = "1",
                SigSavePath = EmvHelper.ReceiptsFolder,
                ExtData = GetTerminalExtraData(recurringTransaction),
            };

            // Set just before the blocking ProcessTrans call and cleared after it, including after
            // an exception. This pauses the inactivity timer and lets a cancel loop find an active
            // transaction.
            TerminalHasControl = true;
            ProcessTransResult result = null;
            try
            {
                result = PosLink.ProcessTrans();
            }
            catch (Exception e)
            {
                // A thrown exception is reported through SmtpHelper and ErrorService. The report
                // includes the cart contents and, when the response result code is 000000, the
                // transaction id and token read from its ExtData. The caller always gets a failure
                // result back instead of the exception.
                var validResponse = PosLink.PaymentResponse?.ResultCode == "000000";
                string transactionId = null;
                string token = null;
                if (validResponse)
                {
                    try
                    {
                        var xml = XDocument.Parse("<root>" + PosLink.PaymentResponse?.ExtData + "</root>");
                        transactionId = GetXmlAttributeValue(xml, "HRef");
                        token = GetXmlAttributeValue(xml, "Token");
                    }
                    catch { }
                }
                var extra = $"result code: {result?.Code}, msg: {result?.Msg} \r\n\r\n" +
                            $"Inventory items: {string.Join(",", OrderItemViewModels.Select(x => x.Quantity.ToString() + " * " + x.InventoryItemId.ToString()))}" +
                            $"\r\n\r\nValid Payment Response?: {(validResponse ? "Yes" : "No")}, transactionId: {transactionId} token: {token}" + "\r\n\r\n";
                new SmtpHelper().SendExceptionWithMoreInformation(extra, e, "error@vendor.example", "ERROR DURING PROCESSPAYMENT");
                ErrorService.Instance.SendException(e, null, "ERROR DURING PROCESSPAYMENT: " + extra);
                result = result ?? new ProcessTransResult { Code = ProcessTransResultCode.ProcessFailure, Msg = "Unknown error occurred while processing payment." };
            }
            TerminalHasControl = false;

            return result;
        }

        /// <summary>
        /// Sends a zero-amount request carrying the TokenRequest flag. A recurring confirmation on
        /// the terminal comes first. It has the same reader-missing and terminal-busy guards as
        /// ProcessPayment, but no exception handling around ProcessTrans.
        /// </summary>
        private ProcessTransResult TokenizeCreditCard(bool recurringTransaction)
        {
            if (PosLink == null)
                return new ProcessTransResult { Code = ProcessTransResultCode.ProcessFailure, Msg = DisplayResources.EmvReaderNotConnected };

            if (TerminalHasControl)
                return new ProcessTransResult { Code = ProcessTransResultCode.ProcessFailure, Msg = "Processing last transaction, please retry." };

            if (recurringTransaction)
            {
                PaymentProcessingMode = LoadingControlMode.Processing;
                PaymentProcessingDisplayMessage = DisplayResources.WaitingOnTerminal;
                ShowProcessingPaymentAdorner = true;
                var accepted = ShowTextBox("Accept Recurring Transaction?", "Accept $10 monthly recurring transaction for talroDor Membership?", 1, "Yes", "No");
                if (accepted.Code != ProcessTransResultCode.OK)
                {
                    return accepted;
                }
            }

            PosLink.PaymentRequest = new PaymentRequest
            {
                Amount = "0",
                TenderType = 1,
                TransType = 38,
                ECRRefNum = "1",
                SigSavePath = EmvHelper.ReceiptsFolder,
                ExtData = "<TokenRequest>1</TokenRequest>",
            };

            TerminalHasControl = true;
            var result = PosLink.ProcessTrans();
            TerminalHasControl = false;

            return result;
        }

        /// <summary>
        /// Points the terminal at the original charge through its PaxTransactionId in the HRefNum
        /// element. There is no terminal-busy check here.
        /// </summary>
        private ProcessTransResult RefundTerminalCreditCardPayment(BasePaymentViewModel paymentViewModel)
        {
            if (PosLink == null)
                return new ProcessTransResult { Code = ProcessTransResultCode.ProcessFailure, Msg = DisplayResources.EmvReaderNotConnected };

            PaymentProcessingDisplayMessage = DisplayResources.Refunded;
            PosLink.PaymentRequest = new PaymentRequest
            {
                TenderType = 1,
                TransType = 4,
                ECRRefNum = "1",
                ExtData = $"<HRefNum>{paymentViewModel.PaxTransactionId}</HRefNum>"
            };

            TerminalHasControl = true;
            var result = PosLink.ProcessTrans();
            TerminalHasControl = false;

            return result;
        }

        /// <summary>
        /// Asks the terminal for a magnetic-swipe read with a 600 timeout, holding
        /// TerminalHasControl for the duration.
        /// </summary>
        private ProcessTransResult SwipeMembershipCard()
        {
            if (PosLink == null)
                return new ProcessTransResult { Code = ProcessTransResultCode.ProcessFailure, Msg = DisplayResources.EmvReaderNotConnected };

            PaymentProcessingDisplayMessage = DisplayResources.WaitingOnTerminal;
            PosLink.ManageRequest = new ManageRequest
            {
                EDCType = 6,
                TransType = 15,
                Timeout = "600",
                MagneticSwipeEntryFlag = "1",
            };

            TerminalHasControl = true;
            var result = PosLink.ProcessTrans();
            TerminalHasControl = false;

            return result;
        }

        /// <summary>
        /// Shows a two-button dialog on the terminal. Success means the customer pressed the button
        /// numbered expected. For example, with expected 1 and the buttons Yes and No, pressing Yes
        /// returns ButtonNum "1" and OK, while No returns a cancellation failure. A failed call, or
        /// a response with no button, is also a failure.
        /// </summary>
        private ProcessTransResult ShowTextBox(string title, string text, int expected, string button1 = null, string button2 = null)
        {
            if (PosLink == null)
                return new ProcessTransResult { Code = ProcessTransResultCode.ProcessFailure, Msg = DisplayResources.EmvReaderNotConnected };

            PaymentProcessingDisplayMessage = DisplayResources.WaitingOnTerminal;
            PosLink.ManageRequest = new ManageRequest
            {
                TransType = 27,
                Timeout = "600",
                Title = title,
                Text = text,
                Button1 = button1,
                Button2 = button2,
            };

            TerminalHasControl = true;
            var result = PosLink.ProcessTrans();
            TerminalHasControl = false;

            if (result?.Code != ProcessTransResultCode.OK)
                return new ProcessTransResult { Code = ProcessTransResultCode.ProcessFailure, Msg = result?.Msg };

            var response = PosLink.ManageResponse;
            if (!string.IsNullOrEmpty(response?.ButtonNum))
            {
                return response.ButtonNum == expected.ToString()
                    ? new ProcessTransResult { Code = ProcessTransResultCode.OK }
                    : new ProcessTransResult { Code = ProcessTransResultCode.ProcessFailure, Msg = "User cancelled EMV Dialog." };
            }

            return new ProcessTransResult { Code = ProcessTransResultCode.ProcessFailure, Msg = "Error reading user input from EMV dialog" };
        }

        /// <summary>
        /// Works out the tax inside a tax-inclusive amount, capped at the tax not yet assigned to
        /// processed payments. At a 0.07 rate, 10.70 gives 10.70 / 1.07 × 0.07 = 0.70. If only 0.50
        /// of the order's tax remains unassigned, 0.50 is used instead.
        /// </summary>
        private void AssignPaymentTax()
        {
            var calculatedTax = Math.Round(CurrentPaymentProcessingViewModel.Total * (1.00M / (1 + FacilityTaxPercentage)) * FacilityTaxPercentage, 2, MidpointRounding.AwayFromZero);
            if (calculatedTax > RemainingUnallocatedTax) calculatedTax = RemainingUnallocatedTax;
            CurrentPaymentProcessingViewModel.AllocatedTax = calculatedTax;
        }

        /// <summary>
        /// A payment of 25.00 or more asks the terminal for a signature (24.99 does not). Recurring
        /// payments also request a card token.
        /// </summary>
        private string GetTerminalExtraData(bool isRecurring = false)
        {
            var extraData = new StringBuilder();
            if (CurrentPaymentProcessingViewModel.Total >= 25) extraData.Append("<SignatureCapture>1</SignatureCapture><SignUploadFlag>1</SignUploadFlag><GetSign>1</GetSign>");
            if (isRecurring) extraData.Append("<TokenRequest>1</TokenRequest>");
            return extraData.ToString();
        }

        /// <summary>
        /// Returns null unless the call succeeded and the terminal response has result code 000000
        /// or 000002. ExtData is a run of sibling elements, so it is wrapped in a root element to
        /// parse as one XML document.
        /// </summary>
        private CreditCardPaymentViewModel CreditCardFromTerminalResponse(ProcessTransResult result)
        {
            if (result.Code != ProcessTransResultCode.OK) return null;
            if (PosLink.PaymentResponse == null) return null;
            if (PosLink.PaymentResponse.ResultCode != "000000" && PosLink.PaymentResponse.ResultCode != "000002") return null;

            var xml = XDocument.Parse("<root>" + PosLink.PaymentResponse.ExtData + "</root>");
            // TC is used when the response has a non-empty TC element, ARQC otherwise, and the
            // cryptogram value is read from the element of that name.
            var cryptogramType = string.IsNullOrEmpty(GetXmlAttributeValue(xml, "TC")) ? "ARQC" : "TC";
            Enum.TryParse(GetXmlAttributeValue(xml, "PLEntryMode"), out CreditCardEntryMethodType cardEntryMethodType);
            // An unparsable CVM stays at its default value unless the response is a DEBIT
            // transaction.
            if (!Enum.TryParse(GetXmlAttributeValue(xml, "CVM"), out CreditCardVerificationMethod verificationMethod))
            {
                if (GetXmlAttributeValue(xml, "EDCTYPE") == "DEBIT")
                    verificationMethod = CreditCardVerificationMethod.Debit;
            }

            var signature = GetSignature(PosLink.PaymentResponse.SigFileName);

            // ExpDate is read as two month digits followed by two year digits, with 2000 added to
            // the year and the day set to the 1st. A month or year that is zero or unparsable
            // leaves the expiration null.
            int.TryParse(GetXmlAttributeValue(xml, "ExpDate").Substring(0, 2), out int expirationMonth);
            int.TryParse(GetXmlAttributeValue(xml, "ExpDate").Substring(2, 2), out int expirationYear);
            var expiration = expirationMonth <= 0 || expirationYear <= 0 ? (DateTime?)null : new DateTime(expirationYear + 2000, expirationMonth, 1);

            // ApprovedAmount comes in cents, so "1250" becomes 12.50. Chip-fallback swipes take
            // the card type from the response, and all other entries take it from the APPLAB
            // element.
            return new CreditCardPaymentViewModel(ShowSplitPaymentCommand, DeleteSplitPaymentCommand)
            {
                HasProcessed = true,
                Total = decimal.Parse(PosLink.PaymentResponse.ApprovedAmount) / 100,
                AllocatedTax = CurrentPaymentProcessingViewModel.AllocatedTax,
                PaxTransactionId = GetXmlAttributeValue(xml, "HRef"),
                LastFourDigits = PosLink.PaymentResponse.BogusAccountNum,
                ApprovalCode = PosLink.PaymentResponse.AuthCode,
                ApplicationIdentifier = GetXmlAttributeValue(xml, "AID"),
                SignatureImage = signature,
                ApplicationCryptogramType = cryptogramType,
                ApplicationCryptogramValue = GetXmlAttributeValue(xml, cryptogramType),
                CreditCardEntryMethodType = cardEntryMethodType,
                CardHolderName = GetXmlAttributeValue(xml, "PLNameOnCard"),
                CardType = cardEntryMethodType == CreditCardEntryMethodType.ChipFallBackSwipe ? PosLink.PaymentResponse.CardType : GetXmlAttributeValue(xml, "APPLAB"),
                RemainingBalance = PosLink.PaymentResponse.RemainingBalance,
                CreditCardVerificationMethod = verificationMethod,
                Token = GetXmlAttributeValue(xml, "Token"),
                ExpirationDate = expiration
            };
        }

        /// <summary>
        /// An approved response becomes the current payment and goes through ProcessTransaction.
        /// Split mode follows from whether the approved amount is below the order total, which
        /// covers partially approved cards. Any other outcome shows an error and allows a retry.
        /// </summary>
        private void ValidateTerminalResponse(ProcessTransResult result)
        {
            if (result.Code == ProcessTransResultCode.OK)
            {
                if (PosLink.PaymentResponse != null)
                {
                    if (PosLink.PaymentResponse.ResultCode == "000000" || PosLink.PaymentResponse.ResultCode == "000002")
                    {
                        var creditCardPayment = CreditCardFromTerminalResponse(result);
                        IsSplitPayment = creditCardPayment.Total < Total;

                        ReplaceAppliedPayment(creditCardPayment);
                        ProcessTransaction();
                        return;
                    }

                    // If the payment was already completed or partly completed, a late declined
                    // response leaves the display as it is.
                    if (IsPaymentComplete || IsPartialPaymentComplete)
                        return;

                    PaymentProcessingDisplayMessage = $"{PosLink.PaymentResponse.ResultTxt} : {PosLink.PaymentResponse.Message}";
                    PaymentProcessingMode = LoadingControlMode.Error;
                    CanRetryTerminalPayment = true;
                    return;
                }
            }

            PaymentProcessingMode = LoadingControlMode.Error;
            CanRetryTerminalPayment = true;
            PaymentProcessingDisplayMessage = result.Msg;
        }

        /// <summary>
        /// Any failure to read the signature file, including a missing or empty file name, yields
        /// an empty array, so the payment is still recorded without a signature.
        /// </summary>
        private byte[] GetSignature(string filePath)
        {
            try
            {
                var combinedPath = EmvHelper.ReceiptsFolder + "\\" + filePath;
                return File.ReadAllBytes(combinedPath);
            }
            catch
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// Encodes the image as GIF.
        /// </summary>
        public byte[] imageToByteArray(Image imageIn)
        {
            var ms = new MemoryStream();
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
            return ms.ToArray();
        }

        /// <summary>
        /// The stream is left open, which Image.FromStream needs for as long as the returned image
        /// is used.
        /// </summary>
        public Image byteArrayToImage(byte[] byteArrayIn)
        {
            var ms = new MemoryStream(byteArrayIn);
            var returnImage = Image.FromStream(ms);
            return returnImage;
        }
        /// <summary>
        /// Despite its name, matches element names, not attributes. It returns the first descendant
        /// with that name, or an empty string when there is none.
        /// </summary>
        private string GetXmlAttributeValue(XDocument xml, string elementName)
        {
            var element = xml.Root.Descendants().FirstOrDefault(x => x.Name == elementName);
            return element != null ? element.Value : string.Empty;
        }

        private void OnPrintReceipt() => ReceiptPrinterHelper.PrintReceipt(ReceiptViewModel);

        /// <summary>
        /// Reuses the processing adorner to host the email box, and CurrentPaymentCompleteDisplay
        /// switches its button to Submit.
        /// </summary>
        private void OnEmailReceipt()
        {
            ShowProcessingPaymentAdorner = true;
            ShowSendReceiptEmail = true;
        }

        /// <summary>
        /// Opening the split panel with no entries creates the first one, so there is always
        /// something to assign an amount to.
        /// </summary>
        private void OnShowSplitPaymentCommand()
        {
            ShowSplitPaymentAdorner = true;
            if (AppliedPayments.Count == 0)
                OnAddSplitPaymentCommand();
        }

        /// <summary>
        /// The new entry has an unknown type and the next number in sequence. It is subscribed so
        /// changes to its amount update the remaining balances and the split command states.
        /// </summary>
        private void OnAddSplitPaymentCommand()
        {
            var transactionViewModel = new BasePaymentViewModel(PayForSplitPaymentCommand, DeleteSplitPaymentCommand, TransactionType.Unknown)
            {
                PaymentNumber = AppliedPayments.Count + 1,
            };
            transactionViewModel.PropertyChanged += BasePaymentViewModelPropertyChanged;
            AppliedPayments.Add(transactionViewModel);

            OnPropertyChanged(x => x.RemainingUnallocatedTotal);
            OnPropertyChanged(x => x.RemainingUnallocatedTotalDisplay);
        }

        /// <summary>
        /// Resets the view model for the next customer. Payment handlers are detached before the
        /// list is cleared. Both collections are cleared on the UI thread, since a completed order
        /// can be cleared from a worker-triggered close. CalculateTotals then zeroes the totals and
        /// rebuilds the cash buttons.
        /// </summary>
        public void ClearOrder()
        {
            HasPaid = false;
            IsRefunded = false;
            IsPaymentOpen = false;

            OrderItemViewModels.ClearOnUi();
            AppliedPayments.ForEach(x => x.PropertyChanged -= BasePaymentViewModelPropertyChanged);
            AppliedPayments.ClearOnUi();
            OrderNumber = 0;
            Id = Guid.Empty;

            CalculateTotals();
            OnPropertyChanged(x => x.DisableOrderChanges);
        }

        /// <summary>
        /// Card payments carried in by this item's earlier partial order are dropped along with it,
        /// matched on transaction identifier. Id is reset, so the order is then posted as new. A
        /// membership line is also removed if present, whichever item was deleted.
        /// </summary>
        private void OnDeleteOrderItem(OrderItemViewModel orderItem)
        {
            orderItem.OnDelete();
            AppliedPayments.RemoveAll(x => orderItem.PartiallyPaidOrderTransactions.Any(y => x is CreditCardPaymentViewModel && ((CreditCardPaymentViewModel)x).Identifier == y.TransactionIdentifier));
            Id = Guid.Empty;
            OrderItemViewModels.Remove(orderItem);
            var membershipOrderItem = OrderItemViewModels.FirstOrDefault(x => x.InventoryItemId == MembershipInventoryItem.Id);
            if (membershipOrderItem != null)
                OrderItemViewModels.Remove(membershipOrderItem);
            CalculateTotals();
            OnPropertyChanged(x => x.DisableOrderChanges);
        }

        /// <summary>
        /// Looks the code up through the web API and shows the card balance left after the current
        /// payment, never below zero. A 30.00 card against 12.50 shows "17.50"; a 10.00 card shows
        /// "0.00".
        /// </summary>
        private async void OnVerifyGiftCardCommand()
        {
            var giftCardTransportModel = await _webApiService.GetVerifyGiftCardResult(GiftCardRedemptionCode);
            CurrentGiftCardViewModel = new GiftCardViewModel(giftCardTransportModel);

            if (CurrentGiftCardViewModel != null)
                GiftCardAmountRemainingAfterTransaction = Math.Max(decimal.Zero, CurrentGiftCardViewModel.CurrentValue - CurrentPaymentProcessingViewModel.Total).ToString("F2");
        }

        private void OnHideSingleMembershipPerOrderCommand()
        {
            ShowSingleMembershipPerOrderWarning = false;
        }

        /// <summary>
        /// Builds the order for posting. A new order gets a fresh Id, while a partially paid one
        /// keeps its own Id and reuses existing item ids. The posted SubTotal is net of discount,
        /// clamped at zero and rounded. Payment transactions are added only when Total is positive,
        /// and unknown or free entries are skipped.
        /// </summary>
        private OrderTransportModel ToOrderTransportModel()
        {
            var orderDateTime = DateTime.UtcNow;
            var orderTransport = new OrderTransportModel
            {
                Id = Id == Guid.Empty ? Guid.NewGuid() : Id,
                OwnerId = ActiveUser?.UserId ?? GuestUserId,
                FacilityId = _licenseProvider.GetCustomer().FacilityId,
                DateTime = orderDateTime,
                DiscountAmount = DiscountAmount,
                Status = OrderStatus.Complete,
                SubTotal = Math.Round(Math.Max(decimal.Zero, SubTotal - DiscountAmount), 2, MidpointRounding.AwayFromZero),
                Tax = Math.Round(Tax, 2, MidpointRounding.AwayFromZero),
                IsTaxExempt = IsTaxExempt,
                TaxExemptId = IsTaxExempt ? "TAX EXEMPT POS" : null,
            };

            OrderItem orderItem;
            OrderItemTransportModel orderItemTransport;
            foreach (var orderItemViewModel in OrderItemViewModels)
            {
                orderItem = new OrderItem
                {
                    Id = IsPartiallyPaidOrder ? orderItemViewModel.OrderItemId ?? Guid.NewGuid() : Guid.NewGuid(),
                    OrderId = orderTransport.Id,
                    InventoryItemId = orderItemViewModel.InventoryItemId,
                    Name = orderItemViewModel.Name,
                    Quantity = orderItemViewModel.Quantity,
                    ItemPrice = orderItemViewModel.ItemPrice,
                    SubTotal = orderItemViewModel.TotalAfterDiscount,
                    AllocatedTax = orderItemViewModel.AllocatedTax,
                    DiscountAmount = orderItemViewModel.DiscountAmount,
                    DiscountId = orderItemViewModel.DiscountId,
                    ConsumedDateTime = orderDateTime,
                    HasMembershipDiscount = orderItemViewModel.HasMembershipDiscount,
                };
                orderItemTransport = new OrderItemTransportModel
                {
                    AppliedCoupons = orderItemViewModel.CouponViewModel?.AppliedCoupons?.Where(x => x.Type == DiscountCodeType.Coupon).Select(x => x.Code).ToList() ?? new List<string>(),
                    FacilitySessionReservationId = orderItemViewModel.FacilitySessionReservationId,
                    OrderItem = orderItem
                };

                // Gift-ticket value is moved out of discount and back into subtotal, and a
                // separate gift-ticket transaction records the value plus its tax. For example, an
                // item with a 20.00 discount, 15.00 of it a gift ticket, ends with a 5.00
                // discount, 15.00 more subtotal, and a 15.00 + tax ticket transaction.
                if (orderItemViewModel.CouponViewModel?.AppliedCoupons != null)
                {
                    foreach (var giftTicket in orderItemViewModel.CouponViewModel.AppliedCoupons.Where(x => x.Type == DiscountCodeType.GiftTicket))
                    {
                        orderItem.DiscountId = _extremeAutoGiftTicketDiscountId;
                        orderTransport.DiscountAmount -= giftTicket.GiftTicketValue;
                        orderItem.DiscountAmount -= giftTicket.GiftTicketValue;
                        orderItem.SubTotal += giftTicket.GiftTicketValue;
                        orderTransport.SubTotal += giftTicket.GiftTicketValue;
                        orderTransport.Transactions.Add(ToPosTransactionTransportModel(giftTicket, orderTransport.Id, orderDateTime));
                    }
                }
                orderTransport.OrderItems.Add(orderItemTransport);
            }

            if (Total > decimal.Zero)
            {
                foreach (var appliedPayment in AppliedPayments)
                {
                    if (appliedPayment.TransactionType == TransactionType.Free || appliedPayment.TransactionType == TransactionType.Unknown) continue;
                    orderTransport.Transactions.Add(ToPosTransactionTransportModel(orderTransport, orderDateTime, appliedPayment));
                }

                // The order's gift card list is replaced with the gift card payments, which the
                // server needs alongside their transactions.
                var giftCardTransportModels = AppliedPayments.OfType<GiftCardPaymentViewModel>().ToList();
                if (giftCardTransportModels.Any())
                    orderTransport.AppliedGiftCards.ClearAndAddRange(giftCardTransportModels.Select(x => x.ToGiftCardTransportModel()));
            }

            return orderTransport;
        }

        /// <summary>
        /// Maps one payment to a transaction. An existing TransactionId is kept, so payments loaded
        /// from a partial order are not duplicated. A missing order gives Guid.Empty and a missing
        /// date gives DateTime.MinValue, as in the membership card update. Card payments use the
        /// PaxTransactionId as identifier, gift cards their card id, and cash has none.
        /// </summary>
        private PosTransactionTransportModel ToPosTransactionTransportModel(OrderTransportModel order, DateTime? orderDateTime, BasePaymentViewModel appliedPayment)
        {
            var giftCardPaymentViewModel = appliedPayment as GiftCardPaymentViewModel;
            var creditCardPaymentViewModel = appliedPayment as CreditCardPaymentViewModel;

            var transaction = new Transaction
            {
                Id = appliedPayment.TransactionId ?? Guid.NewGuid(),
                OrderId = order?.Id ?? Guid.Empty,
                DateTime = orderDateTime ?? DateTime.MinValue,
                Amount = appliedPayment.Total,
                CurrencyType = CurrencyType.USD,
                GatewayPaymentSource = appliedPayment.TransactionType == TransactionType.GiftCard ? GatewayPaymentSource.BitCoin : GatewayPaymentSource.EmvTerminal,
                PaymentSource = TransactionPaymentSource.POS,
                Type = appliedPayment.TransactionType,
                ShiftId = ActiveShift.Id,
                TransactionIdentifier = creditCardPaymentViewModel?.PaxTransactionId ?? giftCardPaymentViewModel?.GiftCardId.ToString(),
                CreditCardEntryMethodType = creditCardPaymentViewModel?.CreditCardEntryMethodType ?? CreditCardEntryMethodType.Unknown,
                CreditCardVerificationMethod = creditCardPaymentViewModel?.CreditCardVerificationMethod ?? CreditCardVerificationMethod.Cash,
                RemainingBalance = creditCardPaymentViewModel?.RemainingBalance,
                ApplicationCrptogramValue = creditCardPaymentViewModel?.ApplicationCryptogramValue,
                ApplicationCryptogramType = creditCardPaymentViewModel?.ApplicationCryptogramType,
                ApplicationIdentifier = creditCardPaymentViewModel?.ApplicationIdentifier,
                ApprovalCode = creditCardPaymentViewModel?.ApprovalCode,
                CardHoldersName = creditCardPaymentViewModel?.CardHolderName,
                CardType = creditCardPaymentViewModel?.CardType,
                LastFourDigits = creditCardPaymentViewModel?.LastFourDigits,
                SignatureImage = creditCardPaymentViewModel?.SignatureImage,
            };

            return new PosTransactionTransportModel(transaction, FacilityId, creditCardPaymentViewModel?.ExpirationDate, creditCardPaymentViewModel?.Token);
        }

        /// <summary>
        /// Gift tickets always get a new transaction id, and the amount includes the ticket's tax.
        /// </summary>
        private PosTransactionTransportModel ToPosTransactionTransportModel(AppliedCouponViewModel giftTicket, Guid orderId, DateTime orderDateTime)
        {
            var transaction = new Transaction
            {
                Id = Guid.NewGuid(),
                OrderId = orderId,
                DateTime = orderDateTime,
                Amount = giftTicket.GiftTicketValue + giftTicket.Tax,
                CurrencyType = CurrencyType.USD,
                GatewayPaymentSource = GatewayPaymentSource.ExtremeBomber,
                PaymentSource = TransactionPaymentSource.POS,
                Type = TransactionType.GiftTicket,
                ShiftId = ActiveShift.Id,
                TransactionIdentifier = giftTicket.GiftTicketId.ToString()
            };

            return new PosTransactionTransportModel(transaction);
        }

        /// <summary>
        /// Returns null when no membership inventory item was supplied. The membership line gets no
        /// delete or membership commands and is not subscribed to item changes, so it is updated
        /// only through explicit CalculateTotals calls.
        /// </summary>
        private OrderItemViewModel CreateMembershipOrderItemViewModel(Guid orderId, Guid? facilitySessionReservationId)
        {
            if (MembershipInventoryItem == null) return null;

            var facilityTaxPercentage = GetValue<decimal>(c => c.FacilityTaxPercentage);
            var orderItemViewModel = new OrderItemViewModel(MembershipInventoryItem, orderId, facilityTaxPercentage, new List<DiscountViewModel>(), null, null)
            {
                FacilitySessionReservationId = facilitySessionReservationId
            };
            return orderItemViewModel;
        }

        private void CloseRefund()
        {
            IsRefundOpen = false;
        }

        /// <summary>
        /// The new payment takes the current payment's number and its place in AppliedPayments, or
        /// is appended if the current one isn't listed yet. It becomes the current payment. The
        /// list change runs on the UI thread because terminal results arrive on a worker thread.
        /// </summary>
        private void ReplaceAppliedPayment(BasePaymentViewModel newModel)
        {
            newModel.PaymentNumber = CurrentPaymentProcessingViewModel.PaymentNumber;
            CurrentPaymentProcessingViewModel.PropertyChanged -= BasePaymentViewModelPropertyChanged;
            newModel.PropertyChanged += BasePaymentViewModelPropertyChanged;
            UiThread.Invoke(() =>
            {
                var indexedPayment = AppliedPayments.IndexOf(CurrentPaymentProcessingViewModel);
                if (indexedPayment >= 0)
                    AppliedPayments[indexedPayment] = newModel;
                else
                    AppliedPayments.Add(newModel);
                CurrentPaymentProcessingViewModel = newModel;
                OnPropertyChanged(x => x.RemainingUnallocatedTotal);
                OnPropertyChanged(x => x.RemainingUnallocatedTotalDisplay);
            });
        }

        /// <summary>
        /// Every payment change can alter the remaining balances and the split cancel and refund
        /// states, so all of them are raised together.
        /// </summary>
        private void BasePaymentViewModelPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            OnPropertyChanged(x => x.RemainingTotal);
            OnPropertyChanged(x => x.RemainingTotalDisplay);
            OnPropertyChanged(x => x.RemainingUnallocatedTotal);
            OnPropertyChanged(x => x.RemainingUnallocatedTotalDisplay);
            OnPropertyChanged(x => x.CanCancelSplitPayment);
            OnPropertyChanged(x => x.CanRefundSplitPayment);
        }

        /// <summary>
        /// Gift card and Erb identifiers hold the card's Guid, which is used to match the stored
        /// gift card details.
        /// </summary>
        private void CreateAppliedTransactions(OrderHistoryViewModel orderHistoryViewModel)
        {
            foreach (var transaction in orderHistoryViewModel.Transactions)
            {
                Guid? giftCardId = transaction.Type == TransactionType.GiftCard || transaction.Type == TransactionType.Erb ? new Guid(transaction.TransactionIdentifier) : (Guid?)null;
                AppliedPayments.Add(ToAppliedTransaction(transaction, orderHistoryViewModel.AppliedGiftCards.FirstOrDefault(x => x.GiftCardId == giftCardId)));
            }
        }

        /// <summary>
        /// Credit, debit, merchandise and other map to card payments. Cash and check map to cash
        /// entries, and gift card and Erb to gift card payments. Existing entries are re-sorted and
        /// renumbered before the new one, which is not yet in the list, takes the next number.
        /// </summary>
        private BasePaymentViewModel ToAppliedTransaction(Transaction transaction, GiftCardTransportModel giftCardTransport = null)
        {
            BasePaymentViewModel basePaymentViewModel = null;
            if (transaction.Type == TransactionType.Credit || transaction.Type == TransactionType.Debit || transaction.Type == TransactionType.Merchandise ||
                transaction.Type == TransactionType.Other)
                basePaymentViewModel = new CreditCardPaymentViewModel(transaction);

            if (transaction.Type == TransactionType.Cash || transaction.Type == TransactionType.Check)
                basePaymentViewModel = new CashDenominationViewModel(transaction);

            if (transaction.Type == TransactionType.GiftCard || transaction.Type == TransactionType.Erb)
            {
                basePaymentViewModel = new GiftCardPaymentViewModel(transaction, giftCardTransport);
            }

            basePaymentViewModel.PaymentNumber = AppliedPayments.Count + 1;
            SortAppliedPayments();
            return basePaymentViewModel;
        }

        /// <summary>
        /// Renumbers from 1 in sorted order, so payment numbers always match list positions after a
        /// sort.
        /// </summary>
        private void SortAppliedPayments()
        {
            AppliedPayments.Sort();
            var paymentCounter = 1;
            foreach (var payment in AppliedPayments)
            {
                payment.PaymentNumber = paymentCounter++;
            }
        }
        #endregion
    }
}
