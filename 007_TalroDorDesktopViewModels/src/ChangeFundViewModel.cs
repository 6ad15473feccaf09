/*
 * Tracks a till's change fund for the logged-in point-of-sale user and posts adjustments to the
 * web API. The constructor seeds a new record id, the licensed facility and a creation time, wires
 * three commands, and subscribes to login events that set OwnerId. Adjusting shows a confirmation
 * only when a nonzero amount and a logged-in owner exist. Confirming hides it, posts the record
 * built by ToChangeFund, and on success folds the amount into CurrentValue and resets the inputs
 * for the next adjustment. AssignLatestChangeFund loads a stored fund as the starting state.
 */
using System;
using System.Threading.Tasks;
using TalroDor.Common.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ChangeFundViewModel : BaseViewModel<ChangeFundViewModel>
    {
        #region Interfaces
        private readonly ILicenseProvider _licenseProvider;
        private readonly IWebApiService _webApiService;
        private readonly IEventHub _eventHub; 
        #endregion

        #region Fields
        private ChangeFund _latestChangeFund;
        #endregion

        #region Constructors
        public ChangeFundViewModel(ILicenseProvider licenseProvider, IWebApiService webApiService, IEventHub eventHub)
        {
            _licenseProvider = licenseProvider;
            _webApiService = webApiService;
            _eventHub = eventHub;

            //Default values
            Id = Guid.NewGuid();
            // FacilityId is read from the license provider's customer once, at construction, and
            // is not refreshed afterwards.
            FacilityId = _licenseProvider.GetCustomer().FacilityId;
            CreatedDateTime = DateTime.UtcNow;

            //Commands
            AdjustChangeFundCommand = new RelayCommand(_ => AdjustChangeFund());
            ConfirmChangeFundCommand = new AsyncRelayCommand(_ => ConfirmChangeFund());
            CancelCommand = new RelayCommand(_ => Cancel());

            //Events subscription
            _eventHub.Subscribe<PointOfSalesLoginEventArgs>(OnLoginChanged);
        } 
        #endregion

        #region Column backed properties

        public ICommand AdjustChangeFundCommand
        {
            get => GetValue<ICommand>(c => c.AdjustChangeFundCommand);
            set => SetValue(c => c.AdjustChangeFundCommand, value);
        }

        public ICommand ConfirmChangeFundCommand
        {
            get => GetValue<ICommand>(c => c.ConfirmChangeFundCommand);
            set => SetValue(c => c.ConfirmChangeFundCommand, value);
        }

        public ICommand CancelCommand
        {
            get => GetValue<ICommand>(c => c.CancelCommand);
            set => SetValue(c => c.CancelCommand, value);
        }

        public Guid Id
        {
            get => GetValue<Guid>(c => c.Id);
            set => SetValue(c => c.Id, value);
        }

        public Guid FacilityId
        {
            get => GetValue<Guid>(c => c.FacilityId);
            set => SetValue(c => c.FacilityId, value);
        }

        public int OwnerId
        {
            get => GetValue<int>(c => c.OwnerId);
            set => SetValue(c => c.OwnerId, value);
        }

        public decimal AdjustmentAmount
        {
            get => GetValue<decimal>(c => c.AdjustmentAmount);

            // The extra expressions raise change notifications for the computed properties, so
            // NewValue and the confirmation text refresh whenever the amount changes.
            set => SetValue(c => c.AdjustmentAmount, value, c => c.NewValue, c => c.ConfirmationMessageDisplay);
        }

        public bool IsAdjustmentAmountOpen
        {
            get => GetValue<bool>(c => c.IsAdjustmentAmountOpen);

            set => SetValue(c => c.IsAdjustmentAmountOpen, value, c => c.NewValue);
        }

        public DateTime CreatedDateTime
        {
            get => GetValue<DateTime>(c => c.CreatedDateTime);
            set => SetValue(c => c.CreatedDateTime, value);
        }

        public string Reason
        {
            get => GetValue<string>(c => c.Reason);
            set => SetValue(c => c.Reason, value);
        }

        public DateTime? LastAdjustment
        {
            get => GetValue<DateTime?>(c => c.LastAdjustment);
            set => SetValue(c => c.LastAdjustment, value, c => c.LastAdjustmentDisplay);
        }

        /// <summary>
        /// Shows the upper-cased "never" resource when no adjustment is known; otherwise shows the
        /// local short date and short time joined by a space.
        /// </summary>
        public string LastAdjustmentDisplay => LastAdjustment is null ? DisplayResources.Never.ToUpper() : LastAdjustment?.ToLocalTime().ToShortDateString() + " " + LastAdjustment?.ToLocalTime().ToShortTimeString();

        public decimal CurrentValue
        {
            get => GetValue<decimal>(c => c.CurrentValue);
            set => SetValue(c => c.CurrentValue, value, c => c.NewValue);
        }

        public bool IsConfirmationVisible
        {
            get => GetValue<bool>(c => c.IsConfirmationVisible);
            set => SetValue(c => c.IsConfirmationVisible, value, c => c.ConfirmationMessageDisplay);
        }

        #endregion
        /// <summary>
        /// Previews the fund after the pending adjustment: CurrentValue 100 and AdjustmentAmount
        /// -25 give 75.
        /// </summary>
        public decimal NewValue => CurrentValue + AdjustmentAmount;
        public string ConfirmationMessageDisplay => DisplayResources.ConfirmChangeFundMessage.FormatWith(AdjustmentAmount);
        #region Methods
        private async Task ConfirmChangeFund()
        {
            // The confirmation is hidden before the post, so it closes whether or not the post
            // succeeds.
            IsConfirmationVisible = false;

            ChangeFund changeFund = ToChangeFund();
            bool success = await _webApiService.PostChangeFund(changeFund);

            // On failure every input stays as entered, including Id, so a retry posts the same
            // record again.
            if (success)
            {
                _latestChangeFund = changeFund;
                // A fresh Id makes the next adjustment post as a new record instead of repeating
                // the one just sent.
                Id = Guid.NewGuid();
                // The posted amount is added locally rather than reloaded from the server, so
                // CurrentValue matches the NewValue that was previewed.
                CurrentValue += changeFund.Amount;
                LastAdjustment = changeFund.CreatedDateTime.ToLocalTime();
                AdjustmentAmount = 0.0m;
                Reason = null;
            }
        }

        private void Cancel()
        {
            IsConfirmationVisible = false;
        }

        private void AdjustChangeFund()
        {
            // A zero amount, or no logged-in owner (OwnerId 0), leaves the confirmation hidden, so
            // nothing reaches ConfirmChangeFund through this command.
            if(AdjustmentAmount == 0.0m)
                return;

            if(OwnerId == 0)
                return;

            IsConfirmationVisible = true;
        }

        private void OnLoginChanged(PointOfSalesLoginEventArgs login)
        {
            // A login event without a user, such as a logout, resets OwnerId to 0.
            OwnerId = login.User?.UserId ?? 0;
        }
        #endregion

        public ChangeFund ToChangeFund()
        {
            return new ChangeFund
            {
                Id = Id,
                FacilityId = FacilityId,
                OwnerId = OwnerId,
                Amount = AdjustmentAmount,
                CreatedDateTime = DateTime.UtcNow,
                Reason = Reason
            };
        }

        public void AssignLatestChangeFund(ChangeFund latestChangeFund)
        {
            _latestChangeFund = latestChangeFund;
            // The stored fund's Amount becomes the current fund total.
            CurrentValue = _latestChangeFund.Amount;
            // DateTime.MinValue, an unset date, maps to null, which LastAdjustmentDisplay shows as
            // "never".
            LastAdjustment = _latestChangeFund.CreatedDateTime > DateTime.MinValue ? (DateTime?)_latestChangeFund.CreatedDateTime : null;
            IsConfirmationVisible = false;
        }
    }
}
