using System.Windows.Input;
using TalroDor.Common.Services;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
	/// <summary>
	/// Page that collects contact details and a description and sends them as a bug report by
	/// email.
	/// </summary>
	public class ReportBugPageViewModel : IcePageViewModel<ReportBugPageViewModel>
	{
		protected IEmailService EmailService { get; set; }

		/// <summary>
		///     Gets or sets the Email text entered into the viewModel.
		/// </summary>
		public string Email
		{
			get { return GetValue(c => c.Email); }
			set { SetValue(c => c.Email, value); }
		}

		/// <summary>
		///     Gets or sets the Phone text entered into the viewModel.
		/// </summary>
		public string Phone
		{
			get { return GetValue(c => c.Phone); }
			set { SetValue(c => c.Phone, value); }
		}

		/// <summary>
		///     Gets or sets the Description text entered into the viewModel.
		/// </summary>
		public string Description
		{
			get { return GetValue(c => c.Description); }
			set { SetValue(c => c.Description, value); }
		}

		/// <summary>
		///     Gets or sets the command that sends the bug report.
		/// </summary>
		public ICommand SendCommand
		{
			get { return GetValue(c => c.SendCommand); }
			set { SetValue(c => c.SendCommand, value); }
		}

		/// <summary>
		///     Gets or sets the result of sending the bug report.
		/// </summary>
		public string SendResult
		{
			get { return GetValue(c => c.SendResult); }
			set { SetValue(c => c.SendResult, value); }
		}

		/// <summary>
		///     Constructor
		/// </summary>
		public ReportBugPageViewModel() : base(DisplayResources.ReportABug, IcePageType.ReportBug)
		{
			EmailService = Container.GetObject<IEmailService>();
			// Send is enabled only when Email and Description are non-empty; Phone may stay empty.
			SendCommand = new RelayCommand(p => Send(), p => !string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(Description));
		}

		/// <summary>
		///     Sends the bug report to the service layer.
		/// </summary>
		private void Send()
		{
			// The facility name is added to the report so the recipient can tell which venue sent
			// it.
			var isSuccess = EmailService.SendBugReport(GetFacilityName(), Email, Phone, Description);

			if (isSuccess)
			{
				// Only a successful send clears Description, which disables Send until new text is
				// entered; after a failure the text stays so it can be sent again.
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
