/*
 * Carries one rendered email (recipient, subject and body) together with the MailMessageLog that
 * tracks it, and lets the caller mark that log as failed. LogDuplicate and LogReachedLimit both
 * set the status to Error and differ only in the resource message they store. Both change the log
 * object in place, so every holder of that same log, such as the MailMessage's log collection,
 * sees the change.
 */
namespace TalroDor.Web.Data
{
	using Enums;
	using TalroDor.Web.FrostyApi.Data.Common.Enums;
	using Models;
	using PelbeNo.Common.Extensions;
	using PelbeNo.Common.Languages;

	public class MailMessageIteratorCursor
	{
		#region Constructors and Destructors

		public MailMessageIteratorCursor(string toAddress, string subject, string body, MailMessageLog mailMessageLog)
		{
			this.ToAddress = toAddress;
			this.MailMessageLog = mailMessageLog;

			this.Body = body;
			this.Subject = subject;
		}

		#endregion

		#region Public Properties

		public string Body { get; private set; }
		public string Subject { get; private set; }

		public string ToAddress { get; private set; }

		public MailMessageLog MailMessageLog { get; private set; }

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// Marks the log as failed because the address was already queued.
		/// </summary>
		public void LogDuplicate()
		{
			this.MailMessageLog.MessageStatus = MessageStatus.Error;
			this.MailMessageLog.Message = DisplayResources.ErrorEmailAddressAlreadyQueued;
		}

		/// <summary>
		/// Marks the log as failed because the facility limit was reached.
		/// </summary>
		public void LogReachedLimit()
		{
			this.MailMessageLog.MessageStatus = MessageStatus.Error;
			this.MailMessageLog.Message = DisplayResources.ErrorReachedFacilityLimit;
		}

		#endregion
	}
}
