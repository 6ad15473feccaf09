/*
 * Drives the start-of-shift screen, where the operator counts the opening cash in the drawer and a
 * shift record is posted to the web API. The constructor builds one DenominationViewModel per
 * currency denomination and wires their change events so the derived totals (StartAmount, match
 * flag, difference text) refresh in the view. Creating a shift first compares the counted
 * StartAmount with ExpectedAmount. On a mismatch it shows a confirmation popup, whose accept and
 * cancel commands set or clear AmountMismatchOkay. After a successful post the view hides itself
 * and a navigation event opens the waiting display page.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using TalroDor.Common.Enums;
using TalroDor.Common.Helpers;
using TalroDor.Common.Services;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Enums;

using Container = PelbeNo.Common.Container;



namespace TalroDor.Desktop.ViewModels
{
    public class StartShiftViewModel : BaseViewModel<StartShiftViewModel>
    {
        /// <summary>
        /// Builds commands and counters but leaves WebApiService and EventHub unset; the
        /// two-argument constructor chains here first and then assigns them.
        /// </summary>
        public StartShiftViewModel()
        {
            LicenseProvider = PelbeNo.Common.Container.GetObject<ILicenseProvider>();

            StartDateTime = DateTime.Now;
            CreateShiftCommand = new RelayCommand(x => OnCreateShiftCommand());
            CloseStartShiftCommand = new RelayCommand(x => IsVisible = false);
            CancelStartShiftCommitCommand = new RelayCommand(x => OnCancelStartShiftCommitCommand());
            AcceptStartShiftCommitCommand = new RelayCommand(x => CreateShiftWithUnexpectedStartingAmount());
            OpenOtherAmountPopupCommand = new RelayCommand(x => OnOpenOtherAmountPopup());

            Denominations = new ObservableCollection<decimal>(CurrencyHelper.Denominations());
            UsedDenominations = new ObservableCollection<DenominationViewModel>();

            // Attached before the denomination loop, so each Add below raises change notifications
            // for the cents and dollars subsets.
            UsedDenominations.CollectionChanged += (sender, args) =>
            {
                OnPropertyChanged(c => c.UsedDenominationsCents);
                OnPropertyChanged(c => c.UsedDenominationsDollars);
            };

            foreach (var d in Denominations)
            {
                var denominationViewModel = new DenominationViewModel(d);
                // Any property change on a denomination (typically its Count) refreshes every
                // total that depends on the counts.
                denominationViewModel.PropertyChanged += (sender, args) =>
                {
                    OnPropertyChanged(c => c.StartAmount);
                    OnPropertyChanged(c => c.StartAmountMatchesExpectedAmount);
                    OnPropertyChanged(c => c.UnexpectedAmountTotalDisplay);
                };

                UsedDenominations.Add(denominationViewModel);
            }
        }

        public StartShiftViewModel(IWebApiService webApiService, IEventHub eventHub) : this()
        {
            WebApiService = webApiService;
            EventHub = eventHub;          
        }




        private IWebApiService WebApiService { get; }
        private IEventHub EventHub { get; }
        private ILicenseProvider LicenseProvider { get; }

        public DateTime StartDateTime
        {
            get { return GetValue(c => c.StartDateTime); }
            set { SetValue(c => c.StartDateTime, value); }
        }

        public ObservableCollection<decimal> Denominations
        {
            get { return GetValue(c => c.Denominations); }
            set { SetValue(c => c.Denominations, value); }
        }

        public ObservableCollection<DenominationViewModel> UsedDenominations
        {
            get { return GetValue(c => c.UsedDenominations); }
            set { SetValue(c => c.UsedDenominations, value, x => x.UsedDenominationsCents, x => x.UsedDenominationsDollars); }
        }

        /// <summary>
        /// Rebuilt as a new collection on every read: denominations under 1 go here, and 1 or more
        /// go to UsedDenominationsDollars, so each denomination lands in exactly one of the two.
        /// </summary>
        public ObservableCollection<DenominationViewModel> UsedDenominationsCents => new ObservableCollection<DenominationViewModel>(UsedDenominations.Where(x => x.Denomination < 1).ToList());
        public ObservableCollection<DenominationViewModel> UsedDenominationsDollars => new ObservableCollection<DenominationViewModel>(UsedDenominations.Where(x => x.Denomination >= 1));

        public decimal OtherAmount
        {
            get { return GetValue(c => c.OtherAmount); }
            set
            {
                // OtherAmount is added into StartAmount, so the three totals built on it are
                // notified along with it.
                SetValue(c => c.OtherAmount, value, x => x.StartAmount, x => x.StartAmountMatchesExpectedAmount,
                    x => x.UnexpectedAmountTotalDisplay);

              
            }
        }

        public bool OtherAmountIsOpen
        {
            get { return GetValue(c => c.OtherAmountIsOpen); }
            set { SetValue(c => c.OtherAmountIsOpen, value); }
        }

        

        public decimal ExpectedAmount
        {
            get { return GetValue(c => c.ExpectedAmount); }
            // Changing the expected amount leaves StartAmount alone, so only the comparison and
            // the difference text are refreshed.
            set { SetValue(c => c.ExpectedAmount, value, x => x.StartAmountMatchesExpectedAmount, x => x.UnexpectedAmountTotalDisplay); }
        }

        public ICommand CreateShiftCommand
        {
            get { return GetValue(c => c.CreateShiftCommand); }
            set { SetValue(c => c.CreateShiftCommand, value); }
        }

        public ICommand CloseStartShiftCommand
        {
            get { return GetValue(c => c.CloseStartShiftCommand); }
            set { SetValue(c => c.CloseStartShiftCommand, value); }
        }

        public ICommand CancelStartShiftCommitCommand
        {
            get { return GetValue(c => c.CancelStartShiftCommitCommand); }
            set { SetValue(c => c.CancelStartShiftCommitCommand, value); }
        }

        public ICommand AcceptStartShiftCommitCommand
        {
            get { return GetValue(c => c.AcceptStartShiftCommitCommand); }
            set { SetValue(c => c.AcceptStartShiftCommitCommand, value); }
        }

        public ICommand OpenOtherAmountPopupCommand
        {
            get { return GetValue(c => c.OpenOtherAmountPopupCommand); }
            set { SetValue(c => c.OpenOtherAmountPopupCommand, value); }
        }

        public bool IsVisible
        {
            get { return GetValue(c => c.IsVisible); }
            set { SetValue(c => c.IsVisible, value);}
        }

        public bool StartAmountMatchesExpectedAmount => StartAmount == ExpectedAmount;
        /// <summary>
        /// Counted minus expected. For example, 105 against 100 gives "+ 5", and 95 against 100
        /// gives "(-5)", with the minus sign kept inside the brackets. An exact match also takes
        /// the bracket branch and shows "(0)".
        /// </summary>
        public string UnexpectedAmountTotalDisplay
        {
            get
            {
                var amount = StartAmount - ExpectedAmount;
                return amount > 0 ? "+ " + amount : $"({amount})";
            }
        }

        public bool ShowAmountMismatchPopup
        {
            get { return GetValue(c => c.ShowAmountMismatchPopup); }
            set { SetValue(c => c.ShowAmountMismatchPopup, value); }
        }

        public bool AmountMismatchOkay
        {
            get { return GetValue(c => c.AmountMismatchOkay); }
            set { SetValue(c => c.AmountMismatchOkay, value); }
        }

        /// <summary>
        /// Sum of denomination times count plus OtherAmount. For example, 3 × 20 + 2 × 0.25 + 1.50
        /// = 62.00.
        /// </summary>
        public decimal StartAmount => UsedDenominations.Sum(x => x.Denomination * x.Count) + OtherAmount;

        public int OwnerId { get; set; }

        /// <summary>
        /// Zeroes every count and the other amount; AmountMismatchOkay is left as it is.
        /// </summary>
        public void ClearCounters()
        {
            UsedDenominations.ForEach(x => x.Count = 0);
            OtherAmount = 0;
        }

        /// <summary>
        /// The mismatch check runs first and returns without posting until the operator accepts the
        /// difference, which sets AmountMismatchOkay. Once that flag is set, later calls skip the
        /// check until the cancel command clears it.
        /// </summary>
        private async void OnCreateShiftCommand()
        {
            if (!StartAmountMatchesExpectedAmount && !AmountMismatchOkay)
            {
                ShowAmountMismatchPopup = true;
                return;
            }

            // The shift's start time is taken now in UTC rather than from the StartDateTime
            // property. The computer id comes from the license provider's settings.
            var shift = new Shift()
            {
                StartDateTime = DateTime.UtcNow,
                FacilityComputerId = LicenseProvider.GetComputerSettings().Id,
                StartOwnerId = OwnerId,
                StartingAmount = StartAmount
            };
            var result = await WebApiService.PostShift(shift);
            // When the post reports failure nothing changes, so the screen and any open popup stay
            // where they are.
            if (result)
            {
                IsVisible = false;
                ShowAmountMismatchPopup = false;

                EventHub.Publish(new PageNavigationEventArgs(this, IcePageType.WaitingDisplayPage, PageNavigationFunction.Open));
            }
        }

        private void OnCancelStartShiftCommitCommand()
        {
            ShowAmountMismatchPopup = false;
            AmountMismatchOkay = false;
        }

        /// <summary>
        /// Accepting the popup marks the mismatch as approved, then re-enters the create path so it
        /// posts instead of showing the popup again.
        /// </summary>
        private void CreateShiftWithUnexpectedStartingAmount()
        {
            AmountMismatchOkay = true;
            OnCreateShiftCommand();
        }

        private void OnOpenOtherAmountPopup()
        {
            OtherAmountIsOpen = true;
        }
    }
}
