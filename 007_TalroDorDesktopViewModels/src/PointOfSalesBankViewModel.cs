/*
 * Runs the point-of-sale bank screen. It switches between four panels, bank deposit, change fund,
 * safe drop and close shift, each backed by a child view model, and logs the user out after a
 * period of inactivity. Navigation events choose the first panel: safe drop if the web API reports
 * an active shift for this computer, otherwise bank deposit. Each Show method raises IsLoading,
 * loads its data and, when it succeeds, sets its own flag and clears the other three. Login events
 * record the user and the manager flag, which gate the commands and the PIN request.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using TalroDor.Common;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Printers;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common;
using Container = PelbeNo.Common.Container;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using Timer = System.Timers.Timer;

namespace TalroDor.Desktop.ViewModels
{
   public class PointOfSalesBankViewModel : IcePageViewModel<PointOfSalesBankViewModel> {
      protected IPointOfSalesService PosService;
      private ReceiptViewModel ReceiptViewModel;
      private readonly Timer _inactivityTimer;
      /// <summary>
      /// Interval of the inactivity timer: 30000 ms, so 30 seconds without a reset ends in LogOut.
      /// </summary>
      private const int AutoLogoutMs = 30000;
      /// <summary>
      /// OnLogin sets this. A login event with no user sets it to null, which makes the timer
      /// handler do nothing.
      /// </summary>
      private PointOfSalesEmployeeViewModel _loggedInUser;

      public PointOfSalesBankViewModel() : base(DisplayResources.PointOfSales, IcePageType.PointOfSalesBank) {
         PosService = Container.GetObject<IPointOfSalesService>();
         CloseShiftViewModel = new CloseShiftViewModel(WebApiService, EventHub);
         ChangeFundViewModel = new ChangeFundViewModel(LicenseProvider, WebApiService, EventHub);
         SafeDropViewModel = new SafeDropViewModel(WebApiService, LicenseProvider, EventHub);
         BankDepositViewModel = new BankDepositViewModel(WebApiService, LicenseProvider, EventHub);
         // The CanExecute predicates gate the panels: bank deposit and change fund need IsManager,
         // safe drop needs HasActiveShift, and close shift needs both.
         ShowBankDepositCommand = new AsyncRelayCommand(x => OnShowBankDeposit(), x => IsManager);
         ShowChangeFundCommand = new AsyncRelayCommand(x => OnShowChangeFund(), x => IsManager);
         // Passing null makes OnShowSafeDrop fetch the active shift itself.
         ShowSafeDropCommand = new AsyncRelayCommand(x => OnShowSafeDrop(null), x => HasActiveShift);
         ShowCloseShiftCommand = new RelayCommand(x => OnShowCloseShift(), x => HasActiveShift && IsManager);
         CancelManagerPinEntryCommand = new RelayCommand(x => CancelUserPinEntry());
         ExitBankCommand = new RelayCommand(x => OnExitBank());
         HideClosingShiftCommand = new RelayCommand(x => OnHideClosingShift());
         // The receipt header loads on a pool thread, so the constructor does not wait on the web
         // call; ReceiptViewModel stays null until it finishes.
         ThreadPool.QueueUserWorkItem(async x => await InitializeReceipt());
         ResetInactivityCommand = new RelayCommand(x => ResetInactivity());
         // A System.Timers.Timer does not run until it is started; SetInactivityTimer and
         // ResetInactivity control it.
         _inactivityTimer = new Timer(AutoLogoutMs);
         _inactivityTimer.Elapsed += OnInactivityTimerOnElapsed;
         EventHub.Subscribe<PageNavigationEventArgs>(OnPageNavigation);
         EventHub.Subscribe<PointOfSalesLoginEventArgs>(OnLogin);
      }

      public ChangeFundViewModel ChangeFundViewModel {
         get { return GetValue(c => c.ChangeFundViewModel); }
         set { SetValue(c => c.ChangeFundViewModel, value); }
      }

      public SafeDropViewModel SafeDropViewModel {
         get { return GetValue(c => c.SafeDropViewModel); }
         set { SetValue(c => c.SafeDropViewModel, value); }
      }

      public CloseShiftViewModel CloseShiftViewModel {
         get { return GetValue(c => c.CloseShiftViewModel); }
         set { SetValue(c => c.CloseShiftViewModel, value); }
      }

      public BankDepositViewModel BankDepositViewModel {
         get { return GetValue(c => c.BankDepositViewModel); }
         set { SetValue(c => c.BankDepositViewModel, value); }
      }

      public ICommand ShowBankDepositCommand {
         get { return GetValue(c => c.ShowBankDepositCommand); }
         set { SetValue(c => c.ShowBankDepositCommand, value); }
      }

      public ICommand ShowChangeFundCommand {
         get { return GetValue(c => c.ShowChangeFundCommand); }
         set { SetValue(c => c.ShowChangeFundCommand, value); }
      }

      public ICommand ShowSafeDropCommand {
         get { return GetValue(c => c.ShowSafeDropCommand); }
         set { SetValue(c => c.ShowSafeDropCommand, value); }
      }

      public ICommand ShowCloseShiftCommand {
         get { return GetValue(c => c.ShowCloseShiftCommand); }
         set { SetValue(c => c.ShowCloseShiftCommand, value); }
      }

      public ICommand ExitBankCommand {
         get { return GetValue(c => c.ExitBankCommand); }
         set { SetValue(c => c.ExitBankCommand, value); }
      }

      public ICommand HideClosingShiftCommand {
         get { return GetValue(c => c.HideClosingShiftCommand); }
         set { SetValue(c => c.HideClosingShiftCommand, value); }
      }

      public ICommand ResetInactivityCommand {
         get { return GetValue(c => c.ResetInactivityCommand); }
         set { SetValue(c => c.ResetInactivityCommand, value); }
      }

      public ICommand CancelManagerPinEntryCommand {
         get { return GetValue(c => c.CancelManagerPinEntryCommand); }
         set { SetValue(c => c.CancelManagerPinEntryCommand, value); }
      }

      public bool ShowUserPinAdorner {
         get { return GetValue(c => c.ShowUserPinAdorner); }
         // Opening or closing the adorner clears both the message and the PIN, so each entry
         // starts empty. Setting UserPin to empty here does not submit, because its length is 0.
         set {
            SetValue(c => c.ShowUserPinAdorner, value);
            UserPinResultMessage = string.Empty;
            UserPin = string.Empty;
         }
      }

      public string UserPinResultMessage {
         get { return GetValue(c => c.UserPinResultMessage); }
         set { SetValue(c => c.UserPinResultMessage, value); }
      }

      public string UserPin {
         get { return GetValue(c => c.UserPin); }
         set {
            SetValue(c => c.UserPin, value);
            // Entering the fourth digit submits at once: "123" does nothing, "1234" calls
            // OnApplyPin.
            if (UserPin.Length == 4)
               OnApplyPin();
         }
      }

      private void OnApplyPin() {
         if (UserPin.Length != 4)
            return;
         // Runs off the UI thread. It posts the PIN with the logged-in user's id, so _loggedInUser
         // must be set by then.
         ThreadPool.QueueUserWorkItem(async x => {
            UserPinResultMessage = string.Empty;
            PosOrderResultTransportModel result = await WebApiService.PostUserPinRequest(UserPin, _loggedInUser.UserId);
            UserPinResultMessage = result.Message;
            // Clearing the PIN lets the user try again after a failed result while the server
            // message stays visible.
            UserPin = string.Empty;
            if (result.Successful) {
               await UiThread.Invoke(OpenCashDrawer);
               // Hiding the adorner also clears the success message set just above.
               ShowUserPinAdorner = false;
            }
         });
      }

      private void OpenCashDrawer() {
         // The drawer opens only when a Star printer name is found; otherwise nothing happens.
         string starName = ReceiptPrinterHelper.GetStarPrinterName();
         if (starName != null) {
            ReceiptPrinterHelper.OpenCashDrawer(null);
         }
      }

      public bool ShowBankDeposit {
         get { return GetValue(c => c.ShowBankDeposit); }
         set { SetValue(c => c.ShowBankDeposit, value); }
      }

      public bool ShowChangeFund {
         get { return GetValue(c => c.ShowChangeFund); }
         set { SetValue(c => c.ShowChangeFund, value); }
      }

      public bool ShowSafeDrop {
         get { return GetValue(c => c.ShowSafeDrop); }
         set { SetValue(c => c.ShowSafeDrop, value); }
      }

      public bool ShowCloseShift {
         get { return GetValue(c => c.ShowCloseShift); }
         set { SetValue(c => c.ShowCloseShift, value); }
      }

      public bool IsLoading {
         get { return GetValue(c => c.IsLoading); }
         set { SetValue(c => c.IsLoading, value); }
      }

      public bool HasActiveShift {
         get { return GetValue(c => c.HasActiveShift); }
         set { SetValue(c => c.HasActiveShift, value); }
      }

      public bool IsManager {
         get { return GetValue(c => c.IsManager); }
         set { SetValue(c => c.IsManager, value); }
      }

      /// <summary>
      /// OnPageNavigation records this from the sender of each navigation event, and OnExitBank
      /// navigates back to it.
      /// </summary>
      private IcePageType LastIcePageType { get; set; }

      private async Task OnShowBankDeposit() {
         IsLoading = true;
         // Any panel other than close shift keeps the inactivity timer running.
         SetInactivityTimer(true);
         await BankDepositViewModel.LoadShifts();
         ShowBankDeposit = true;
         ShowChangeFund = false;
         ShowSafeDrop = false;
         ShowCloseShift = false;
         IsLoading = false;
      }

      private async Task OnShowChangeFund() {
         IsLoading = true;
         SetInactivityTimer(true);
         // The latest change fund from the server is handed to the child model before the panel is
         // shown.
         TalroDor.Web.Data.Models.ChangeFund latestChangeFund = await WebApiService.GetLatestChangeFund();
         ChangeFundViewModel.AssignLatestChangeFund(latestChangeFund);
         ShowBankDeposit = false;
         ShowSafeDrop = false;
         ShowChangeFund = true;
         ShowCloseShift = false;
         IsLoading = false;
      }

      /// <summary>
      /// DefaultShiftNavigation passes the shift it already fetched, which saves a second call; the
      /// command passes null.
      /// </summary>
      private async Task OnShowSafeDrop(TalroDor.Web.Data.Models.Shift activeShift) {
         IsLoading = true;
         SetInactivityTimer(true);
         Guid computerId = LicenseProvider.GetComputerSettings().Id;
         if (activeShift == null)
            activeShift = await WebApiService.GetActiveShift(computerId);
         // With no active shift the safe drop panel cannot work, so the screen is left entirely.
         if (activeShift == null) {
            OnExitBank();
            return;
         }
         decimal? currentCash = await WebApiService.GetSafeDropCurrentCash(activeShift.Id, computerId);
         // With no cash figure, loading is cleared and the panel that was showing stays as it was.
         if (!currentCash.HasValue) {
            IsLoading = false;
            return;
         }
         SafeDropViewModel.AssignValues(activeShift, currentCash.Value);
         ShowBankDeposit = false;
         ShowChangeFund = false;
         ShowSafeDrop = true;
         ShowCloseShift = false;
         IsLoading = false;
      }

      /// <summary>
      /// This is async void because a plain RelayCommand invokes it. The timer is stopped so the
      /// user is not logged out while closing a shift; OnHideClosingShift restarts it.
      /// </summary>
      private async void OnShowCloseShift() {
         IsLoading = true;
         SetInactivityTimer(false);
         TalroDor.Web.Data.Models.Shift activeShift = await WebApiService.GetActiveShift(LicenseProvider.GetComputerSettings().Id);
         if (activeShift == null) {
            IsLoading = false;
            return;
         }
         await CloseShiftViewModel.AssignActiveShift(activeShift);
         ShowBankDeposit = false;
         ShowChangeFund = false;
         ShowSafeDrop = false;
         ShowCloseShift = true;
         IsLoading = false;
      }

      private void CancelUserPinEntry() {
         ShowUserPinAdorner = false;
      }

      private void OnHideClosingShift() {
         ShowCloseShift = false;
         SetInactivityTimer(true);
      }

      private void OnExitBank() {
         ShowBankDeposit = false;
         ShowChangeFund = false;
         ShowSafeDrop = false;
         ShowCloseShift = false;
         // Navigates back to whichever page last navigated, as recorded in LastIcePageType.
         EventHub.Publish(new PageNavigationEventArgs(this, LastIcePageType, PageNavigationFunction.BackwardExternal));
      }

      private async Task InitializeReceipt() {
         ReceiptViewModel = new ReceiptViewModel();
         var facility = await WebApiService.GetFacility();
         var licenseProviderCustomer = LicenseProvider.GetCustomer();
         // Each receipt field falls back on its own from the facility to the license customer. For
         // example, with no facility the line becomes customer City + ", " + State + " " +
         // ZipCode, such as "Town, ST 12345".
         ReceiptViewModel.FacilityPhoneNumber = facility?.Phone ?? licenseProviderCustomer.PhoneNumber;
         ReceiptViewModel.CompanyName = facility?.Company.Name ?? licenseProviderCustomer.Name;
         ReceiptViewModel.AddressLine1 = facility?.AddressLine1 ?? licenseProviderCustomer.AddressLine1;
         ReceiptViewModel.CityStateZip = (facility?.City ?? licenseProviderCustomer.City) + ", " +
                                         (facility?.State ?? licenseProviderCustomer.State) + " " +
                                         (facility?.ZipCode ?? licenseProviderCustomer.ZipCode);
         // The three child models that print receipts share this one header instance.
         SafeDropViewModel.UpdateReceipt(ReceiptViewModel);
         BankDepositViewModel.UpdateReceipt(ReceiptViewModel);
         CloseShiftViewModel.UpdateReceipt(ReceiptViewModel);
      }

      private void OnPageNavigation(PageNavigationEventArgs args) {
         // Only these three sender types update LastIcePageType; events from any other sender keep
         // the previous value.
         if (args.Sender is PointOfSalesLoginPageViewModel)
            LastIcePageType = IcePageType.PointOfSalesLogin;
         if (args.Sender is PointOfSalesBankViewModel)
            LastIcePageType = IcePageType.PointOfSalesBank;
         if (args.Sender is PointOfSalesPageViewModel)
            LastIcePageType = IcePageType.PointOfSales;
         // After a login the shift state is unknown, so HasActiveShift is reset before the panel
         // is chosen. These calls are not awaited and finish in the background.
         if (args.Sender is PointOfSalesLoginPageViewModel model) {
            HasActiveShift = false;
            if (model.OpenChangeFund)
               OnShowChangeFund();
            else
               DefaultShiftNavigation(args.IcePageType == PageType);
         }
         else
            DefaultShiftNavigation(args.IcePageType == PageType);
      }
      
      /// <summary>
      /// The final SetInactivityTimer call overrides the one inside the Show methods. For example,
      /// a navigation aimed at another page leaves the timer stopped after the panel loads.
      /// </summary>
      private async Task DefaultShiftNavigation(bool startTimer) {
         Guid computerId = LicenseProvider.GetComputerSettings().Id;
         var activeShift = await WebApiService.GetActiveShift(computerId);
         HasActiveShift = activeShift != null;
         if (HasActiveShift)
            await OnShowSafeDrop(activeShift);
         else
            await OnShowBankDeposit();
         SetInactivityTimer(startTimer);
      }

      private void ResetInactivity() {
         // A stopped timer is left stopped, so input does not start the countdown on screens where
         // it is off. Stop followed by Start restarts the full 30 seconds.
         if (!_inactivityTimer.Enabled) return;
         
         _inactivityTimer.Stop();
         _inactivityTimer.Start();
      }
      
      private void SetInactivityTimer(bool started) {
         // Enabled and Start/Stop set the same state; a false value stops the countdown.
         _inactivityTimer.Enabled = started;
         if (started)
            _inactivityTimer.Start();
         else
            _inactivityTimer.Stop();
      }

      private void LogOut() {
         // Publishing a null user clears login state, including this class's own _loggedInUser and
         // IsManager through OnLogin.
         EventHub.Publish(new PointOfSalesLoginEventArgs(null));
         EventHub.Publish(new PageNavigationEventArgs(this, IcePageType.PointOfSalesLogin,
            PageNavigationFunction.BackwardExternal));
         SetInactivityTimer(false);
      }

      private void OnLogin(PointOfSalesLoginEventArgs eventArgs) {
         // With no user, IsManager falls back to false, which disables the manager-only commands.
         IsManager = eventArgs.User?.IsManager ?? false;
         _loggedInUser = eventArgs.User;
      }

      /// <summary>
      /// The handler runs on a timer thread and logs out only while a user is recorded, so a later
      /// tick after logout has no effect.
      /// </summary>
      private void OnInactivityTimerOnElapsed(object s, ElapsedEventArgs e) {
         if (_loggedInUser != null)
            LogOut();
      }
   }
}
