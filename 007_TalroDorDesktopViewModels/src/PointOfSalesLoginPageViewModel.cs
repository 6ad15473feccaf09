/*
 * Runs a point-of-sale login screen: it loads employee accounts from the web API, lets a user pick
 * one and enter a four-digit PIN, then sends them to the order page or, when the computer has no
 * active shift, to a screen where a shift can be started. The screen shown is worked out from
 * SelectedEmployee, IsLoggedIn and NoActiveShift, and the setters of those properties raise change
 * notices for the derived Show flags. PageLoaded resets everything through Logout, checks for an
 * active shift and loads employees only once. Login state is broadcast on the EventHub as
 * PointOfSalesLoginEventArgs, where a null employee means nobody is logged in.
 */
namespace TalroDor.Desktop.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using PelbeNo.Common.Languages;
    using PelbeNo.Windows.Collections;
    using PelbeNo.Windows.Commands;
    using PelbeNo.Windows.Enums;
    using PelbeNo.Windows.EventArguments;
    using PelbeNo.Windows.Extensions;
    using Web.Data.TransferModels;
    using EventArguments;

    public class PointOfSalesLoginPageViewModel : IcePageViewModel<PointOfSalesLoginPageViewModel>
    {
        public PointOfSalesLoginPageViewModel() : base(DisplayResources.PointOfSales, IcePageType.PointOfSalesLogin)
        {
            this.SelectEmployeeCommand = new RelayCommand(x => this.OnSelectEmployee((PointOfSalesEmployeeViewModel)x));
            this.CancelLoginCommand = new RelayCommand(x => this.OnCancelLoginCommand());
            // The login button is enabled only while an employee is selected; the PIN length is
            // checked inside OnAttemptLogin.
            this.AttemptLoginCommand = new RelayCommand(x => this.OnAttemptLogin(), x => this.SelectedEmployee != null);
            this.StartShiftCommand = new RelayCommand(x => this.OnStartShift());
            this.BankNavigationCommand = new RelayCommand(x => this.OnBankNavigation((string)x));
            this.LogoutCommand = new RelayCommand(x => this.OnLogoutCommand());

            this.EmployeeAccounts = new List<PointOfSalesEmployeeViewModel>();
            this.FilteredEmployeeAccounts = new ConcurrentObservableCollection<PointOfSalesEmployeeViewModel>();
            // The shift sub-model shares this page's web API service and event hub, so a shift it
            // starts goes through the same channels.
            this.StartShiftViewModel = new StartShiftViewModel(this.WebApiService, this.EventHub);
            this.LoadEmployeesCommand = new AsyncRelayCommand(x => this.LoadEmployees());

            // Watches all page navigation so that leaving the point-of-sale pages can publish a
            // logged-out state.
            this.EventHub.Subscribe<PageNavigationEventArgs>(this.OnPageNavigation);
        }

        public ConcurrentObservableCollection<PointOfSalesEmployeeViewModel> FilteredEmployeeAccounts { get => this.GetValue<ConcurrentObservableCollection<PointOfSalesEmployeeViewModel>>(c => c.FilteredEmployeeAccounts); set => this.SetValue(c => c.FilteredEmployeeAccounts, value); }

        public List<PointOfSalesEmployeeViewModel> EmployeeAccounts { get => this.GetValue<List<PointOfSalesEmployeeViewModel>>(c => c.EmployeeAccounts); set => this.SetValue(c => c.EmployeeAccounts, value); }

        public ICommand SelectEmployeeCommand { get => this.GetValue<ICommand>(c => c.SelectEmployeeCommand); set => this.SetValue(c => c.SelectEmployeeCommand, value); }

        public ICommand CancelLoginCommand { get => this.GetValue<ICommand>(c => c.CancelLoginCommand); set => this.SetValue(c => c.CancelLoginCommand, value); }

        public ICommand AttemptLoginCommand { get => this.GetValue<ICommand>(c => c.AttemptLoginCommand); set => this.SetValue(c => c.AttemptLoginCommand, value); }

        public ICommand StartShiftCommand { get => this.GetValue<ICommand>(c => c.StartShiftCommand); set => this.SetValue(c => c.StartShiftCommand, value); }

        public ICommand BankNavigationCommand { get => this.GetValue<ICommand>(c => c.BankNavigationCommand); set => this.SetValue(c => c.BankNavigationCommand, value); }

        public ICommand LogoutCommand { get => this.GetValue<ICommand>(c => c.LogoutCommand); set => this.SetValue(c => c.LogoutCommand, value); }

        public ICommand LoadEmployeesCommand { get => this.GetValue<ICommand>(c => c.LoadEmployeesCommand); set => this.SetValue(c => c.LoadEmployeesCommand, value); }

        /// <summary>
        /// Setting the selection also raises change notices for the two screen flags that depend on
        /// it, so the view switches between the employee list and the PIN pad.
        /// </summary>
        public PointOfSalesEmployeeViewModel SelectedEmployee { get => this.GetValue<PointOfSalesEmployeeViewModel>(c => c.SelectedEmployee); set => this.SetValue(c => c.SelectedEmployee, value, x => x.ShowLoginScreen, x => x.ShowEmployeeSelection); }

        public StartShiftViewModel StartShiftViewModel { get => this.GetValue<StartShiftViewModel>(c => c.StartShiftViewModel); set => this.SetValue(c => c.StartShiftViewModel, value); }

        public string PinMessageResult { get => this.GetValue<string>(c => c.PinMessageResult); set => this.SetValue(c => c.PinMessageResult, value); }

        public string Pin
        {
            get => this.GetValue<string>(c => c.Pin);

            set
            {
                this.SetValue(c => c.Pin, value);
                // A PIN of exactly four characters submits itself, so typing "1234" starts a login
                // with no button press. OnAttemptLogin sets Pin back to empty, which has length 0,
                // so it does not trigger again.
                if (this.Pin.Length == 4)
                {
                    this.OnAttemptLogin();
                }
            }
        }

        /// <summary>
        /// The PIN pad shows only for a chosen employee who is not yet logged in.
        /// </summary>
        public bool ShowLoginScreen => this.SelectedEmployee != null && !this.IsLoggedIn;

        /// <summary>
        /// Shown after a successful login when the computer has no open shift.
        /// </summary>
        public bool ShowNoShiftScreen => this.IsLoggedIn && this.NoActiveShift;

        public bool ShowEmployeeSelection => !this.IsLoggedIn && this.SelectedEmployee == null;

        /// <summary>
        /// Besides the flag, the setter re-filters the visible list. With no active shift only
        /// managers stay, so five accounts with one manager leave one entry.
        /// </summary>
        public bool NoActiveShift
        {
            get => this.GetValue<bool>(c => c.NoActiveShift);

            set
            {
                this.SetValue(c => c.NoActiveShift, value, x => this.ShowNoShiftScreen);
                this.FilteredEmployeeAccounts.ClearAndAddRangeOnUi(this.NoActiveShift ? this.EmployeeAccounts.Where(x => x.IsManager) : this.EmployeeAccounts);
            }
        }

        public bool IsLoggedIn { get => this.GetValue<bool>(c => c.IsLoggedIn); set => this.SetValue(c => c.IsLoggedIn, value, x => x.ShowLoginScreen, x => x.ShowNoShiftScreen, x => x.ShowEmployeeSelection); }

        public bool IsLoading { get => this.GetValue<bool>(c => c.IsLoading); set => this.SetValue(c => c.IsLoading, value, x => x.ShowNoShiftScreen); }

        public bool OpenChangeFund { get => this.GetValue<bool>(c => c.OpenChangeFund); set => this.SetValue(c => c.OpenChangeFund, value); }

        public bool OpenBankDeposit { get => this.GetValue<bool>(c => c.OpenBankDeposit); set => this.SetValue(c => c.OpenBankDeposit, value); }

        /// <summary>
        /// The order matters: Logout clears any earlier session first, then the shift check sets
        /// NoActiveShift before LoadEmployees filters by it. Employees are fetched only while the
        /// list is empty. On later visits the NoActiveShift setter re-filters the accounts already
        /// loaded.
        /// </summary>
        public async override void PageLoaded()
        {
            base.PageLoaded();

            this.Logout();
            this.IsLoading = true;

            this.NoActiveShift = await this.WebApiService.GetActiveShift(this.LicenseProvider.GetComputerSettings().Id) == null;

            if (!this.EmployeeAccounts.Any())
                await this.LoadEmployees();

            this.IsLoading = false;
            this.OpenChangeFund = false;
            this.OpenBankDeposit = false;
        }

        private async Task LoadEmployees()
        {
            this.IsLoading = true;

            var result = await this.WebApiService.GetEmployeeAccounts(this.LicenseProvider.GetCustomer().FacilityId);

            // A null result leaves both lists unchanged.
            if (result == null)
                return;

            var employeeList = new List<PointOfSalesEmployeeViewModel>();
            // Company users come first, then facility users, and the combined list is sorted by
            // DisplayName. A record with both parts set yields two entries.
            if (result.Any(x => x.CompanyUser != null))
                employeeList.AddRange(result.Where(x => x.CompanyUser != null).Select(x => new PointOfSalesEmployeeViewModel(x, this.SelectEmployeeCommand)));

            if (result.Any(x => x.FacilityUser != null))
                employeeList.AddRange(result.Where(x => x.FacilityUser != null).Select(x => new PointOfSalesEmployeeViewModel(x, this.SelectEmployeeCommand)));

            // The existing list instance is refilled in place rather than replaced.
            this.EmployeeAccounts.ClearAndAddRange(employeeList.OrderBy(x => x.DisplayName));

            await this.FilteredEmployeeAccounts.ClearAndAddRangeOnUi(this.NoActiveShift ? this.EmployeeAccounts.Where(x => x.IsManager) : this.EmployeeAccounts);

            this.IsLoading = false;
        }

        private void OnSelectEmployee(PointOfSalesEmployeeViewModel model)
        {
            this.SelectedEmployee = model;
            this.Pin = string.Empty;
            this.PinMessageResult = string.Empty;
            // Ties any shift started from this screen to the chosen employee.
            this.StartShiftViewModel.OwnerId = model.UserId;
        }

        private void OnCancelLoginCommand()
        {
            this.SelectedEmployee = null;
        }

        private async void OnAttemptLogin()
        {
            // Both the Pin setter and the login command call this, so the guard repeats the
            // four-character and selection checks.
            if (this.SelectedEmployee == null || this.Pin.Length != 4)
                return;

            this.IsLoading = true;

            var result = await this.WebApiService.PostUserPinRequest(this.Pin, this.SelectedEmployee.UserId);
            // The PIN is cleared as soon as the request returns, so a failed attempt starts from
            // an empty pad.
            this.Pin = string.Empty;
            if (!result.Successful)
            {
                this.IsLoading = false;
                this.PinMessageResult = result.Message;
                return;
            }

            // Whether a shift is open is queried again after a successful PIN, not taken from the
            // value set at page load.
            var activeShift = await this.WebApiService.GetActiveShift(this.LicenseProvider.GetComputerSettings().Id);

            this.IsLoggedIn = true;
            this.IsLoading = false;
            // Subscribers learn who logged in before any navigation is published.
            this.EventHub.Publish(new PointOfSalesLoginEventArgs(this.SelectedEmployee));

            // With no open shift, the flag together with IsLoggedIn brings up the no-shift screen
            // and limits the list to managers; otherwise the order page replaces this one.
            if (activeShift == null)
                this.NoActiveShift = true;
            else
                this.EventHub.Publish(new PageNavigationEventArgs(this, IcePageType.PointOfSalesOrder, PageNavigationFunction.Set));
        }

        private async void OnStartShift()
        {
            this.StartShiftViewModel.IsVisible = true;
            this.StartShiftViewModel.ClearCounters();

            // The last shift's starting amount becomes the expected amount; if there is no earlier
            // shift, the counters stay as ClearCounters left them.
            var lastShift = await this.WebApiService.GetLastShift(this.LicenseProvider.GetComputerSettings().Id);

            if(lastShift != null)
                this.StartShiftViewModel.ExpectedAmount = lastShift.StartingAmount;
        }

        private void Logout()
        {
            // The PIN is cleared before the selection is dropped, so both reset together.
            if(this.SelectedEmployee != null)
            {
                this.Pin = string.Empty;
                this.SelectedEmployee = null;
            }

            this.IsLoggedIn = false;
            this.PinMessageResult = string.Empty;
            this.StartShiftViewModel.IsVisible = false;

            // A null employee tells subscribers that nobody is logged in.
            this.EventHub.Publish(new PointOfSalesLoginEventArgs(null));
        }


        private void OnBankNavigation(string isBankDeposit)
        {
            // The command parameter "true" opens bank deposit, and any other value, null included,
            // opens the change fund; both go to the same page type.
            this.OpenBankDeposit = isBankDeposit == "true";
            this.OpenChangeFund = isBankDeposit != "true";
            this.EventHub.Publish(new PageNavigationEventArgs(this, IcePageType.PointOfSalesBankDeposit, PageNavigationFunction.Set));
        }

        private void OnPageNavigation(PageNavigationEventArgs args)
        {
            // Moving to any page other than order, bank deposit or this login page publishes a
            // logged-out state; moving between those three keeps the session.
            if(args.IcePageType != IcePageType.PointOfSalesOrder && args.IcePageType != IcePageType.PointOfSalesBankDeposit
                && args.IcePageType != IcePageType.PointOfSalesLogin)
            {
                this.EventHub.Publish(new PointOfSalesLoginEventArgs(null));
            }
        }

        private void OnLogoutCommand()
        {
            this.Logout();
        }
    }
}
