/*
 * Drives the close-shift screen, where cash is counted by denomination plus a free "other" amount
 * and compared against the expected cash total from the web API. AssignActiveShift loads the
 * shift's starting amount, its earlier safe drops and the expected total, then zeroes the
 * counters. CloseShift only shows the confirmation once a login event has set OwnerId.
 * ConfirmCloseShift then re-reads the active shift and posts a safe drop for any counted cash
 * above the starting amount. It also opens the drawer, posts the shift with its end time and
 * owner, and publishes a page-close navigation event. The totals are computed on each read, so the
 * denomination handlers and the setters raise their change notifications.
 */
#region NameSpaces

using TalroDor.Common.Helpers;
using TalroDor.Common.Services;
using TalroDor.Desktop.ViewModels.Printers;
using TalroDor.Web.Data.Client;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

#endregion

namespace TalroDor.Desktop.ViewModels
{
    public class CloseShiftViewModel : BaseViewModel<CloseShiftViewModel>
    {
        #region Fields

        /// <summary>
        /// Set only through UpdateReceipt and passed to the safe drop receipt print in
        /// ConfirmCloseShift.
        /// </summary>
        private ReceiptViewModel _receiptViewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the commands and one DenominationViewModel per value from
        /// CurrencyHelper.Denominations, so every denomination starts in UsedDenominations.
        /// </summary>
        public CloseShiftViewModel()
        {
            SafeDrops = new ConcurrentObservableCollection<Web.Data.Models.SafeDrop>();
            CloseShiftCommand = new RelayCommand(x => CloseShift());
            ConfirmCloseShiftCommand = new AsyncRelayCommand(x => ConfirmCloseShift());
            CancelCommand = new RelayCommand(x => Cancel());
            OpenOtherAmountPopupCommand = new RelayCommand(x => OnOpenOtherAmount());

            //Denominatiosn initializations
            Denominations = new ObservableCollection<decimal>(CurrencyHelper.Denominations());
            UsedDenominations = new ObservableCollection<DenominationViewModel>();

            // UsedDenominationsCents and UsedDenominationsDollars are new collections built on
            // each read, so bound views see them only when they are re-raised here.
            UsedDenominations.CollectionChanged += (sender, args) =>
            {
                OnPropertyChanged(c => c.UsedDenominationsCents);
                OnPropertyChanged(c => c.UsedDenominationsDollars);
            };

            foreach (var denomination in Denominations)
            {
                var usedDenomination = new DenominationViewModel(denomination);

                // A change to any denomination, such as its Count, alters ClosingSafeDropAmount,
                // so every computed total that depends on it is re-raised here.
                usedDenomination.PropertyChanged += (sender, args) =>
                {
                    OnPropertyChanged(c => c.StartAmount);
                    OnPropertyChanged(c => c.ClosingSafeDropAmount);
                    OnPropertyChanged(c => c.GrandTotal);
                    OnPropertyChanged(c => c.ExpectedCashMatchesCloseDropAmount);
                    OnPropertyChanged(c => c.FinalDropAmount);
                    OnPropertyChanged(c => c.OverUnderBalance);
                    OnPropertyChanged(c => c.OverUnderDisplayLabel);
                };

                UsedDenominations.Add(usedDenomination);
            }
        }

        /// <summary>
        /// The call to this() runs first, so the collections and commands exist before the login
        /// subscription can update OwnerId.
        /// </summary>
        public CloseShiftViewModel(IWebApiService webApiService, IEventHub eventHub) : this()
        {
            WebApiService = webApiService;

            EventHub = eventHub;

            LicenseProvider = Container.GetObject<ILicenseProvider>();

            EventHub.Subscribe<EventArguments.PointOfSalesLoginEventArgs>(OnLoginChanged);
        }
        #endregion

        #region Properties

        private IWebApiService WebApiService { get; }

        private IEventHub EventHub { get; }

        private ILicenseProvider LicenseProvider { get; }

        public ICommand CloseShiftCommand
        {
            get => GetValue<ICommand>(c => c.CloseShiftCommand);
            set => SetValue(c => c.CloseShiftCommand, value);
        }

        public ICommand ConfirmCloseShiftCommand
        {
            get => GetValue<ICommand>(c => c.ConfirmCloseShiftCommand);
            set => SetValue(c => c.ConfirmCloseShiftCommand, value);
        }

        public ICommand CancelCommand
        {
            get => GetValue<ICommand>(c => c.CancelCommand);
            set => SetValue(c => c.CancelCommand, value);
        }

        public ICommand OpenOtherAmountPopupCommand
        {
            get => GetValue<ICommand>(c => c.OpenOtherAmountPopupCommand);
            set => SetValue(c => c.OpenOtherAmountPopupCommand, value);
        }

        public ConcurrentObservableCollection<Web.Data.Models.SafeDrop> SafeDrops
        {
            get => GetValue(c => c.SafeDrops);
            set => SetValue(c => c.SafeDrops, value);
        }

        public ObservableCollection<Decimal> Denominations
        {
            get => GetValue(c => c.Denominations);
            set => SetValue(c => c.Denominations, value);
        }

        public ObservableCollection<DenominationViewModel> UsedDenominations
        {
            get => GetValue(c => c.UsedDenominations);
            set => SetValue(c => c.UsedDenominations, value, c => c.UsedDenominationsCents, c => c.UsedDenominationsDollars);
        }

        /// <summary>
        /// Splits on one unit: a 0.25 denomination lands here, while 1.00 and above go to
        /// UsedDenominationsDollars.
        /// </summary>
        public ObservableCollection<DenominationViewModel> UsedDenominationsCents => new ObservableCollection<DenominationViewModel>(UsedDenominations.Where(x => x.Denomination < Decimal.One).ToList());

        public ObservableCollection<DenominationViewModel> UsedDenominationsDollars => new ObservableCollection<DenominationViewModel>(UsedDenominations.Where(x => x.Denomination >= Decimal.One));

        public Decimal OtherAmount
        {
            get => GetValue(c => c.OtherAmount);
            // Setting OtherAmount re-raises the totals, because it is added straight into
            // ClosingSafeDropAmount.
            set => SetValue(c => c.OtherAmount, value, c => ClosingSafeDropAmount, c => c.GrandTotal, c => c.ExpectedCashMatchesCloseDropAmount, c => c.FinalDropAmount, c => c.OverUnderBalance, c => c.OverUnderDisplayLabel);
        }

        public bool OtherAmountIsOpen
        {
            get => GetValue(c => c.OtherAmountIsOpen);
            set => SetValue(c => c.OtherAmountIsOpen, value);
        }

        public Decimal StartAmount
        {
            get => GetValue(c => c.StartAmount);
            set => SetValue(c => c.StartAmount, value, c => c.GrandTotal, c => c.ExpectedCashMatchesCloseDropAmount, c => c.MinusStartAmountDisplay, c => c.FinalDropAmount, c => c.OverUnderBalance, c => c.OverUnderDisplayLabel);
        }

        public bool IsConfirmationVisible
        {
            get => GetValue(c => c.IsConfirmationVisible);
            set => SetValue(c => c.IsConfirmationVisible, value, c => c.ConfirmationMessageDisplay);
        }

        /// <summary>
        /// Fills the resource message with FinalDropAmount, the amount that ConfirmCloseShift posts
        /// as the closing safe drop.
        /// </summary>
        public String ConfirmationMessageDisplay => DisplayResources.ConfirmCloseShiftMessage.FormatWith(FinalDropAmount);

        public String MinusStartAmountDisplay => "-" + CurrencyHelper.FormatCurrency(StartAmount);

        public DateTime CurrentDate
        {
            get => GetValue(c => c.CurrentDate);
            set => SetValue(c => c.CurrentDate, value);
        }

        public Decimal ExpectedCashTotal
        {
            get => GetValue(c => c.ExpectedCashTotal);
            set => SetValue(c => c.ExpectedCashTotal, value, c => c.ExpectedCashMatchesCloseDropAmount, c => c.OverUnderBalance, c => c.OverUnderDisplayLabel, c => c.ConfirmationMessageDisplay);
        }

        /// <summary>
        /// Counted cash minus the starting float: with 350 counted and a start of 100, the final
        /// drop is 250.
        /// </summary>
        public Decimal FinalDropAmount => ClosingSafeDropAmount - StartAmount;

        /// <summary>
        /// Earlier safe drops plus the final drop: drops of 200 plus 250 give 450.
        /// </summary>
        public Decimal GrandTotal => SafeDrops.Sum(x => x.Amount) + ClosingSafeDropAmount - StartAmount;

        /// <summary>
        /// True only on exact decimal equality between expected cash and the same sum that
        /// GrandTotal computes.
        /// </summary>
        public bool ExpectedCashMatchesCloseDropAmount => ExpectedCashTotal == ClosingSafeDropAmount - StartAmount + SafeDrops.Sum(x => x.Amount);

        /// <summary>
        /// A positive value means an overage and a negative value a shortage: 450 counted against
        /// 460 expected gives -10.
        /// </summary>
        public decimal OverUnderBalance => ClosingSafeDropAmount - StartAmount + SafeDrops.Sum(x => x.Amount) - ExpectedCashTotal;

        public string OverUnderDisplayLabel
        {
            get
            {
                var diff = OverUnderBalance;

                // A zero difference is balanced, and the sign picks between the overage and
                // shortage resource texts.
                if (diff == 0)
                    return DisplayResources.DrawerBalanced;
                else if (diff > 0)
                    return DisplayResources.DrawerOverage;
                else
                    return DisplayResources.DrawerShortage;
            }
        }

        /// <summary>
        /// Sums Denomination times Count plus OtherAmount: 3 × 100 + 2 × 20 + 10 gives 350.
        /// </summary>
        public Decimal ClosingSafeDropAmount => UsedDenominations.Sum(x => x.Denomination * x.Count) + OtherAmount;

        public bool IsLoading 
        {
            get => GetValue(c => c.IsLoading);
            set => SetValue(c => c.IsLoading, value);
        }

        /// <summary>
        /// Zero means no logged-in user, and CloseShift then refuses to show the confirmation.
        /// </summary>
        private Int32 OwnerId { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the safe drops before awaiting the API, and ClearCounters runs last, so each
        /// assigned shift is counted from zero.
        /// </summary>
        public async Task AssignActiveShift(Web.Data.Models.Shift activeShift)
        {
            CurrentDate = DateTime.Now;

            StartAmount = activeShift.StartingAmount;

            SafeDrops.ClearAndAddRange(activeShift.SafeDrops);

            var expectedCashTotal = await WebApiService.GetShiftExpectedCashTotal(activeShift.Id, LicenseProvider.GetComputerSettings().Id);

            // When the API returns no value, ExpectedCashTotal keeps whatever it held before.
            if (expectedCashTotal.HasValue)
                ExpectedCashTotal = expectedCashTotal.Value;

            ClearCounters();
        }

        private void CloseShift()
        {
            // Without a logged-in user there is no owner to record on the safe drop or the shift
            // end, so the flow stops here.
            if (OwnerId == 0)
                return;

            IsConfirmationVisible = true;
        }

        private async Task ConfirmCloseShift()
        {
            // Hides the dialog and shows the loading state before the awaited server calls.
            IsConfirmationVisible = false;
            IsLoading = true;

            var activeShift = await WebApiService.GetActiveShift(LicenseProvider.GetComputerSettings().Id);

            // If the server reports no active shift, nothing is posted and only the loading flag
            // is cleared.
            if (activeShift == null)
            {
                IsLoading = false;
                return;
            }

            // One UTC timestamp is shared by the safe drop and the shift end, so both records
            // carry the same time.
            var currentUtcDate = DateTime.UtcNow;
            var facilityComputerId = LicenseProvider.GetComputerSettings().Id;

            // A drop is posted only when counted cash exceeds the starting amount, so a zero or
            // negative result posts nothing.
            if (ClosingSafeDropAmount - StartAmount > 0)
            {
                var safeDrop = new Web.Data.Models.SafeDrop()
                {
                    ShiftId = activeShift.Id,
                    CreatedDateTime = currentUtcDate,
                    Amount = ClosingSafeDropAmount - StartAmount,
                    FacilityComputerId = facilityComputerId,
                    UserId = OwnerId
                };

                var barracksSafeDrop = await WebApiService.PostSafeDrop(safeDrop);

                // Prints the SafeDrop returned by the server, not the locally built object.
                ReceiptPrinterHelper.PrintSafeDropReceipt(_receiptViewModel, barracksSafeDrop);
            }

            activeShift.EndDateTime = currentUtcDate;
            activeShift.EndOwnerId = OwnerId;
            activeShift.EndingAmount = StartAmount;

            ReceiptPrinterHelper.OpenCashDrawer(null);

            // The navigation event is published only after this post completes.
            await WebApiService.PostShift(activeShift);

            EventHub.Publish(new PageNavigationEventArgs(this, IcePageType.ShiftSetup, PageNavigationFunction.Close));

            IsLoading = false;
        }

        private void Cancel()
        {
            IsConfirmationVisible = false;
        }

        private void OnLoginChanged(EventArguments.PointOfSalesLoginEventArgs args)
        {
            // A logout or a null user maps to 0, which blocks CloseShift.
            OwnerId = args.User?.UserId ?? 0;
        }

        private void ClearCounters()
        {
            // Resets every denomination count, and each reset goes through the handlers that
            // re-raise the totals.
            UsedDenominations.ForEach(x => x.Count = 0);
            OtherAmount = 0;
        }

        private void OnOpenOtherAmount()
        {
            OtherAmountIsOpen = true;
        }

        /// <summary>
        /// Stores the receipt view model that ConfirmCloseShift later uses to print the safe drop
        /// receipt.
        /// </summary>
        public void UpdateReceipt(ReceiptViewModel receiptViewModel)
        {
            _receiptViewModel = receiptViewModel;
        }

        #endregion
    }
}
