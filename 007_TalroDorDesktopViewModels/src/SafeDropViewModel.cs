/*
 * Runs the safe-drop flow at a point of sale. AssignValues loads the active shift and the cash on
 * hand, the user enters an amount, DropCommand opens a confirmation, and ConfirmDropCommand posts
 * the drop to the web API. After a successful post, the cash on hand is reduced, the form is reset
 * with a new id, the cash drawer is opened and the latest drop is printed as a receipt. The
 * logged-in user arrives through a login event on the event hub and the receipt layout through
 * UpdateReceipt, and both are held for later calls.
 */
using System;
using System.Threading.Tasks;
using TalroDor.Common.Helpers;
using TalroDor.Common.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Printers;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class SafeDropViewModel : BaseViewModel<SafeDropViewModel>
    {
        private readonly IWebApiService _webApiService;
        private readonly ILicenseProvider _licenseProvider;
        private ReceiptViewModel _receiptViewModel;
        private PointOfSalesEmployeeViewModel _loggedInUser;
        private readonly IEventHub _eventHub;

        public SafeDropViewModel(IWebApiService webApiService, ILicenseProvider licenseProvider, IEventHub eventHub)
        {
            _webApiService = webApiService;
            _licenseProvider = licenseProvider;
            _eventHub = eventHub;
            DropCommand = new RelayCommand(_ => Drop());
            ConfirmDropCommand = new AsyncRelayCommand(_ => ConfirmDrop());
            CancelCommand = new RelayCommand(_ => Cancel());
            PrintCommand = new AsyncRelayCommand(_ => Print());
            Reset();
            // The user from the most recent login event is later stamped on each posted drop as
            // UserId.
            eventHub.Subscribe<PointOfSalesLoginEventArgs>(OnLogin);
        }

        private void OnLogin(PointOfSalesLoginEventArgs args)
        {
            _loggedInUser = args.User;
        }

        public Guid Id { get; set; }
        public Guid ShiftId { get; set; }

        public Guid FacilityComputerId { get; set; }

        public decimal CurrentCash
        {
            get => GetValue(c => c.CurrentCash);
            set => SetValue(c => c.CurrentCash, value, 
                c=> c.AmountRemaining, c=> c.IsRemainingBelowStartingAmount);
        }

        public decimal AmountToDrop
        {
            get => GetValue(c => c.AmountToDrop);
            set => SetValue(c => c.AmountToDrop, value,
                c => c.AmountRemaining, c => c.IsRemainingBelowStartingAmount, c=> c.DateDisplay, c=> c.ConfirmationMessageDisplay);
        }

        /// <summary>
        /// Cash left after the drop. For example, 500 on hand with 200 dropped leaves 300, and with
        /// a shift starting amount of 350, IsRemainingBelowStartingAmount becomes true.
        /// </summary>
        public decimal AmountRemaining => CurrentCash - AmountToDrop;

        public string DateDisplay => DateTime.Now.ToString("MM/dd/yyyy");

        public string ConfirmationMessageDisplay =>
            DisplayResources.ConfirmSafeDropMessage.FormatWith(CurrencyHelper.FormatCurrency(AmountToDrop));
        
        public bool IsConfirmationVisible
        {
            get => GetValue(c => c.IsConfirmationVisible);
            set => SetValue(c => c.IsConfirmationVisible, value, c=> c.ConfirmationMessageDisplay);
        }
        
        public bool IsRemainingBelowStartingAmount => AmountRemaining < ShiftStartingAmount;
        public decimal ShiftStartingAmount
        {
            get => GetValue(c => c.ShiftStartingAmount);
            set => SetValue(c => c.ShiftStartingAmount, value);
        }
        
        public bool IsAmountPopupOpen
        {
            get => GetValue(c => c.IsAmountPopupOpen);
            set => SetValue(c => c.IsAmountPopupOpen, value);
        }

        public System.Windows.Input.ICommand DropCommand
        {
            get => GetValue(c => c.DropCommand);
            set => SetValue(c => c.DropCommand, value);
        }
        public System.Windows.Input.ICommand ConfirmDropCommand
        {
            get => GetValue(c => c.ConfirmDropCommand);
            set => SetValue(c => c.ConfirmDropCommand, value);
        }

        public System.Windows.Input.ICommand CancelCommand
        {
            get => GetValue(c => c.CancelCommand);
            set => SetValue(c => c.CancelCommand, value);
        }

        public System.Windows.Input.ICommand PrintCommand
        {
            get => GetValue(c => c.PrintCommand);
            set => SetValue(c => c.PrintCommand, value);
        }
        
        private void Cancel()
        {
            IsConfirmationVisible = false;
        }

        private async Task ConfirmDrop()
        {
            var result = await _webApiService.PostSafeDrop(ToSafeDrop());
            if (result != null)
            {
                // Subtracted before Reset, because Reset sets AmountToDrop back to zero and the
                // reduction would otherwise be lost. A null result leaves the amount and the
                // confirmation in place.
                CurrentCash -= AmountToDrop;
                Reset();
                ReceiptPrinterHelper.OpenCashDrawer(null);
                await Print();
            }
        }

        private void Drop()
        {
            // A zero amount never opens the confirmation, and any other value does.
            if (AmountToDrop == decimal.Zero) return;
            IsConfirmationVisible = true;
        }

        private async Task Print()
        {
            // Fetches the most recent drop recorded for this computer and prints it with the
            // receipt layout set by UpdateReceipt. If the server returns none, nothing is printed.
            var latestDrop = await _webApiService.GetLastSafeDrop(_licenseProvider.GetComputerSettings().Id);
            if (latestDrop != null)
            {
                ReceiptPrinterHelper.PrintSafeDropReceipt(_receiptViewModel, latestDrop);
            }
        }

        private SafeDrop ToSafeDrop()
        {
            // FacilityComputerId on the record comes from the license settings, not from the
            // FacilityComputerId property.
            var fci = _licenseProvider.GetComputerSettings().Id;
            // UserId comes from the last login event, so a login must have been published before a
            // drop is confirmed. CreatedDateTime is UTC, while DateDisplay shows local time.
            return new SafeDrop()
            {
                Id = Id,
                ShiftId = ShiftId,
                Amount = AmountToDrop,
                CreatedDateTime = DateTime.UtcNow,
                FacilityComputerId = fci,
                UserId = _loggedInUser.UserId
            };
        }

        private void Reset()
        {
            // A new Id per drop, so each confirmed post is sent under its own identifier.
            Id = Guid.NewGuid();
            AmountToDrop = 0;
            IsConfirmationVisible = false;
        }

        /// <summary>
        /// Called when the screen is loaded for a shift. Reset runs last so that a previous entry
        /// is cleared and a new Id is made.
        /// </summary>
        public void AssignValues(Shift activeShift, decimal currentCash)
        {
            ShiftId = activeShift.Id;
            ShiftStartingAmount = activeShift.StartingAmount;
            CurrentCash = currentCash;
            Reset();
        }
        public void UpdateReceipt(ReceiptViewModel receiptViewModel)
        {
            _receiptViewModel = receiptViewModel;
        }
    }
}
