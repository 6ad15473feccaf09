/*
 * Lets a point-of-sale user pick shifts that are ready for bank deposit, confirm the choice, post
 * the deposit and print a receipt for it. LoadShifts fills ShiftViewModels from the web API, and
 * the collection-change handler hooks each shift's PropertyChanged so that checking or unchecking
 * a shift recomputes DepositTotal and IsEnabled. CreateDepositCommand only opens the confirmation;
 * ConfirmCreateDepositCommand posts the checked shift IDs under OwnerId, reloads the list and
 * prints the newest deposit. OwnerId follows login events from the event hub, and the receipt used
 * for printing is whatever UpdateReceipt last supplied.
 */
using TalroDor.Common.Helpers;
using TalroDor.Common.Interfaces;
using TalroDor.Common.Services;
using TalroDor.Desktop.ViewModels.Printers;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Star;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class BankDepositViewModel : BaseViewModel<BankDepositViewModel>
    {
        /// <summary>
        /// Receipt target for printing, set only through UpdateReceipt and passed as-is to the
        /// receipt printer helper.
        /// </summary>
        private IReceipt _receiptViewModel;

        /// <summary>
        /// Creates the collection and commands; the service-taking constructor chains here so the
        /// collection exists before its change handler is attached.
        /// </summary>
        public BankDepositViewModel()
        {
            CurrentDate = DateTime.Today;
            ShiftViewModels = new ObservableCollection<ShiftViewModel>();
            CreateDepositCommand = new RelayCommand(x => CreateDeposit());
            ConfirmCreateDepositCommand = new AsyncRelayCommand(x => ConfirmCreateDeposit());
            CancelCommand = new RelayCommand(x => Cancel());
            PrintCommand = new AsyncRelayCommand(x => Print());
        }

        public BankDepositViewModel(IWebApiService webApiService, ILicenseProvider licenseProvider, IEventHub eventHub) : this()
        {
            WebApiService = webApiService;
            LicenseProvider = licenseProvider;
            // Login events keep OwnerId in step with the signed-in user, so a posted deposit
            // carries that user's ID.
            eventHub.Subscribe<EventArguments.PointOfSalesLoginEventArgs>(OnLoginChanged);
            ShiftViewModels.CollectionChanged += ShiftViewModelsCollectionChanged;
        }

        private IWebApiService WebApiService { get; set; }
        private ILicenseProvider LicenseProvider { get; set; }

        public ObservableCollection<ShiftViewModel> ShiftViewModels
        {
            get => GetValue<ObservableCollection<ShiftViewModel>>(c => c.ShiftViewModels);
            set => SetValue(c => c.ShiftViewModels, value);
        }
        public DateTime CurrentDate
        {
            get => GetValue<DateTime>(c => c.CurrentDate);
            set => SetValue(c => c.CurrentDate, value);
        }
        public ICommand CreateDepositCommand
        {
            get => GetValue<ICommand>(c => c.CreateDepositCommand);
            set => SetValue(c => c.CreateDepositCommand, value);
        }
        public ICommand ConfirmCreateDepositCommand
        {
            get => GetValue<ICommand>(c => c.ConfirmCreateDepositCommand);
            set => SetValue(c => c.ConfirmCreateDepositCommand, value);
        }
        public ICommand CancelCommand
        {
            get => GetValue<ICommand>(c => c.CancelCommand);
            set => SetValue(c => c.CancelCommand, value);
        }
        public ICommand PrintCommand
        {
            get => GetValue<ICommand>(c => c.PrintCommand);
            set => SetValue(c => c.PrintCommand, value);
        }
        public bool IsLoading
        {
            get => GetValue<bool>(c => c.IsLoading);
            set => SetValue(c => c.IsLoading, value);
        }
        public decimal DepositTotal
        {
            get => GetValue<decimal>(c => c.DepositTotal);
            set => SetValue(c => c.DepositTotal, value);
        }
        public int OwnerId
        {
            get => GetValue<int>(c => c.OwnerId);
            set => SetValue(c => c.OwnerId, value);
        }
        public bool IsEnabled
        {
            get => GetValue<bool>(c => c.IsEnabled);
            set => SetValue(c => c.IsEnabled, value);
        }
        public bool IsConfirmationVisible
        {
            get => GetValue<bool>(c => c.IsConfirmationVisible);
            // The confirmation text depends on the checked count and total, so it is listed as a
            // dependent of this property.
            set => SetValue(c => c.IsConfirmationVisible, value, c => c.ConfirmationMessageDisplay);
        }
        public string ConfirmationMessageDisplay => DisplayResources.ConfirmBankDepositMessage.FormatWith(ShiftViewModels.Count(x => x.IsChecked), CurrencyHelper.FormatCurrency(DepositTotal));
        public bool CanPrint => ShiftViewModels.Any(x => x.IsChecked);

        public async Task LoadShifts()
        {
            // The result is replaced wholesale; a null result returns early and leaves the current
            // list untouched.
            var shifts = await WebApiService.GetBankDepositReadyShifts();

            if (shifts == null)
                return;
            
            await ShiftViewModels.ClearAndAddRangeOnUi(shifts.Select(x => new ShiftViewModel(x)));
        }

        /// <summary>
        /// Only shows the confirmation prompt; the deposit is posted by ConfirmCreateDeposit, and
        /// Cancel hides the prompt again.
        /// </summary>
        private void CreateDeposit()
        {
            IsConfirmationVisible = true;
        }

        /// <summary>
        /// Order matters: post the checked shifts, reload so deposited shifts leave the list, then
        /// print the latest deposit from the server.
        /// </summary>
        private async Task ConfirmCreateDeposit()
        {
            IsLoading = true;
            IsConfirmationVisible = false;

            // A deferred LINQ query, so the IsChecked flags are read whenever ShiftIds is
            // enumerated, not at this line.
            var selectedShiftIds = ShiftViewModels.Where(x => x.IsChecked).Select(x => x.ShiftId);

            await WebApiService.PostBankDeposit(new BankDepositTransportModel
            {
                OwnerId = OwnerId,
                ShiftIds = selectedShiftIds
            });

            await LoadShifts();

            await Print();

            IsLoading = false;
        }
        private void Cancel()
        {
            IsConfirmationVisible = false;
        }
        private async Task Print()
        {
            // Prints the server's most recent deposit rather than one built locally; when the API
            // returns null, nothing is printed.
            var latestBankDeposit = await WebApiService.GetLastBankDeposit();

            if (latestBankDeposit != null)
            {
                ReceiptPrinterHelper.PrintBankDepositReceipt(_receiptViewModel, latestBankDeposit);
            }
        }
        private void OnLoginChanged(EventArguments.PointOfSalesLoginEventArgs args)
        {
            // A logout or a login with no user sets OwnerId to 0.
            OwnerId = args.User?.UserId ?? 0;
        }
        /// <summary>
        /// Attaches the change handler to added shifts and detaches it from removed ones, then
        /// recomputes the totals once for the new contents.
        /// </summary>
        private void ShiftViewModelsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is INotifyPropertyChanged itemChanged)
                        itemChanged.PropertyChanged += ShiftViewModelChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    if (item is INotifyPropertyChanged itemChanged)
                        itemChanged.PropertyChanged -= ShiftViewModelChanged;
                }
            }

            ShiftViewModelChanged(null, null);
        }
        private void ShiftViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            // Recomputed on any property change of any shift. Example: checked shifts totalling
            // 100.50 and 49.50 give DepositTotal 150.00 and IsEnabled true; with none checked the
            // empty sum is 0 and IsEnabled is false.
            IsEnabled = ShiftViewModels.Any(x => x.IsChecked);

            DepositTotal = ShiftViewModels.Where(x => x.IsChecked).Sum(x => x.Total);
        }
        public void UpdateReceipt(ReceiptViewModel receiptViewModel)
        {
            _receiptViewModel = receiptViewModel;
        }
    }
}
