/*
 * Collects the contact details and description for a bug report, sends them through an
 * IEmailService, and shows the outcome as SendResult text. SendCommand is enabled only when Email,
 * Name and Description are all non-empty, so Phone is optional. Editing Description clears any
 * earlier result, which is why a successful send clears the description before it sets the success
 * message.
 */
using System.Windows.Input;
using TalroDor.Common.Services;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;

namespace TalroDor.Windows.ViewModels
{
    public class ReportABugPageViewModel : CombatPageViewModel<ReportABugPageViewModel>
    {
        private readonly IEmailService _emailService;

        /// <summary>
        /// Resolves the email service from the Container.
        /// </summary>
        public ReportABugPageViewModel()
            : this(Container.GetObject<IEmailService>())
        {
        }
        public ReportABugPageViewModel(IEmailService emailService)
            : base(DisplayResources.ReportABug, DisplayResources.Help, "BasicFeature")
        {
            _emailService = emailService;

            // The predicate is re-evaluated only when the command system re-queries CanExecute.
            SendCommand = new RelayCommand(p => Send(), p =>
                !string.IsNullOrEmpty(Email) &&
                !string.IsNullOrEmpty(Name)
                &&
                !string.IsNullOrEmpty(Description));
        }


        #region Properties

        public string Email
        {
            get { return GetValue(c => c.Email); }
            set { SetValue(c => c.Email, value); }
        }

        public string Name
        {
            get { return GetValue(c => c.Name); }
            set { SetValue(c => c.Name, value); }
        }

        public string Phone
        {
            get { return GetValue(c => c.Phone); }
            set { SetValue(c => c.Phone, value); }
        }

        public string Description
        {
            get { return GetValue(c => c.Description); }
            set
            {
                SetValue(c => c.Description, value);
                // Any text change, including the reset after a successful send, hides the previous
                // result.
                SendResult = null;
            }
        }

        public ICommand SendCommand
        {
            get { return GetValue(c => c.SendCommand); }
            set { SetValue(c => c.SendCommand, value); }
        }

        public string SendResult
        {
            get { return GetValue(c => c.SendResult); }
            set { SetValue(c => c.SendResult, value); }
        }
        #endregion

        private void Send()
        {
            // SendBugReport returns a bool for success.
            var result = _emailService.SendBugReport(GetFacilityName(), Email, Phone, Description);

            if (result)
            {
                // This runs first because the Description setter resets SendResult to null, which
                // would otherwise wipe out the success message.
                Description = null;
                SendResult = DisplayResources.SentSuccessfully;
            }
            else
            {
                SendResult = DisplayResources.FailureToSend;
            }
        }
    }
}
