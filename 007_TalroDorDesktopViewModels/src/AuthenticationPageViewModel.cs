/*
 * Shows license and customer details for an authentication prompt, and lets the user open an
 * account panel or a management web page. The constructor wires the three commands and queues Init
 * on the thread pool, so the page starts empty. It fills in once Init reads the user name,
 * customer and remaining license time from the license provider and asks the web API whether the
 * login is valid. Init subscribes to point-of-sale logins only after that check returns, and from
 * then on each login replaces the displayed user name.
 */
using TalroDor.Common.Services;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Web.Data.Client;

namespace TalroDor.Desktop.ViewModels
{
    public class AuthenticationPageViewModel : BaseViewModel<AuthenticationPageViewModel>
    {
        private readonly ILicenseProvider _licenseProvider;
        private readonly IProcessService _processService;
        private readonly IWebApiService _webApiService;
        private readonly IEventHub _eventHub;

        /// <summary>
        /// Resolves each dependency from the shared container and forwards it to the other
        /// constructor. The web API service comes second here to match that constructor's parameter
        /// list, not the field order.
        /// </summary>
        public AuthenticationPageViewModel() : this
            (
                Container.GetObject<ILicenseProvider>(),
                Container.GetObject<IWebApiService>(),
                Container.GetObject<IProcessService>(),
                Container.GetObject<IEventHub>()
            )
        {
        }

        public AuthenticationPageViewModel(ILicenseProvider licenseProvider, IWebApiService webApiService, IProcessService processService, IEventHub eventHub)
        {
            _licenseProvider = licenseProvider;
            _webApiService = webApiService;
            _processService = processService;
            _eventHub = eventHub;

            UserAccountCommand = new RelayCommand(UserAccount);
            CancelCommand = new RelayCommand(Cancel);
            ManageCommand = new RelayCommand(Manage);

            // Init runs on a pool thread after the constructor has returned, so bindings see null
            // or false values until it finishes.
            ThreadPool.QueueUserWorkItem(Init);
        }

        public string AuthenticationMessage
        {
            get => GetValue(c => c.AuthenticationMessage);
            set => SetValue(c => c.AuthenticationMessage, value);
        }

        public ICommand CancelCommand
        {
            get => GetValue(c => c.CancelCommand);
            set => SetValue(c => c.CancelCommand, value);
        }

        public Customer Customer
        {
            get => GetValue(c => c.Customer);
            // The listed derived properties have no storage of their own and are computed from
            // Customer on each read, so they are named together with the new value.
            set => SetValue(c => c.Customer, value,
                x => x.CustomerAddressLine1,
                x => x.CustomerName,
                x => x.CustomerAddressLine2,
                x => x.CustomerEmail,
                x => x.CustomerLicenses,
                x => x.CustomerPhoneNumber,
                x => x.CustomerTimeZoneInfoId,
                x => x.CustomerWebsiteUrl);
        }

        public string CustomerAddressLine1 => Customer?.AddressLine1;
        public string CustomerAddressLine2 => Customer?.AddressLine2;
        public string CustomerEmail => Customer?.Email;
        public CustomerLicense[] CustomerLicenses => Customer?.CustomerLicenses;
        public string CustomerName => Customer?.Name;
        public string CustomerPhoneNumber => Customer?.PhoneNumber;
        /// <summary>
        /// Empty when no customer is loaded; otherwise, for example, City Springfield, State IL and
        /// ZipCode 62701 give "Springfield IL, 62701".
        /// </summary>
        public string CustomerStreetAddress => Customer == null ? string.Empty : Customer.City + " " + Customer.State + ", " + Customer.ZipCode;
        public string CustomerTimeZoneInfoId => Customer?.TimeZoneInfoId;
        public string CustomerWebsiteUrl => Customer?.WebsiteUrl;

        public bool IsConnected
        {
            get => GetValue(c => c.IsConnected);
            set => SetValue(c => c.IsConnected, value);
        }

        public ICommand ManageCommand
        {
            get => GetValue(c => c.ManageCommand);
            set => SetValue(c => c.ManageCommand, value);
        }

        public bool ShouldShowUserAccount
        {
            get => GetValue(c => c.ShouldShowUserAccount);
            set => SetValue(c => c.ShouldShowUserAccount, value);
        }

        public ICommand UserAccountCommand
        {
            get => GetValue(c => c.UserAccountCommand);
            set => SetValue(c => c.UserAccountCommand, value);
        }

        public string VerifiedUserName
        {
            get => GetValue(c => c.VerifiedUserName);
            set => SetValue(c => c.VerifiedUserName, value);
        }

        /// <summary>
        /// Cancel and UserAccount both ignore the command parameter and only hide or show the
        /// account panel through ShouldShowUserAccount.
        /// </summary>
        private void Cancel(object obj)
        {
            ShouldShowUserAccount = false;
        }

        private string GetTotalRemainingDays()
        {
            var totalDays = _licenseProvider.GetTimeRemaining().TotalDays;

            // N1 gives one decimal place with group separators in the current culture, so under
            // en-US 3.46 days becomes "3.5" and 1234 days becomes "1,234.0".
            return totalDays.ToString("N1");
        }

        private string GetVerifiedUserName()
        {
            var credentials = _licenseProvider.GetCredentials();
            return credentials.Username;
        }

        private async void Init(object state)
        {
            VerifiedUserName = GetVerifiedUserName();
            Customer = _licenseProvider.GetCustomer();

            // The remaining-days text is inserted into the localized message template, so the
            // message reflects the license time at the moment Init ran.
            AuthenticationMessage = DisplayResources.AuthenticationRequiredMessageFormat.FormatWith(GetTotalRemainingDays());

            // The subscription happens only after VerifyLogin completes, so a point-of-sale login
            // raised before then does not reach OnPointOfSalesLogin.
            IsConnected = await _webApiService.VerifyLogin();

            _eventHub.Subscribe<PointOfSalesLoginEventArgs>(OnPointOfSalesLogin);
        }

        private void Manage(object obj)
        {
            // Customer must already be set by Init; if it is still null, reading FacilityId throws
            // before any process is started.
            var managementUrl = $"https://management.example/Management/Facility?facilityId={Customer.FacilityId}";
            var managementSiteStartInfo = new ProcessStartInfo(managementUrl);
            // The URL goes to the process service as the file name of the start info, so that
            // service decides how it is opened.
            _processService.StartProcess(managementSiteStartInfo);
        }

        private void UserAccount(object obj)
        {
            ShouldShowUserAccount = true;
        }

        private void OnPointOfSalesLogin(PointOfSalesLoginEventArgs login)
        {
            // A login that carries no user falls back to the license credentials, so the name
            // reverts instead of going blank.
            VerifiedUserName = login.User?.Username ?? GetVerifiedUserName();
        }
    }
}
