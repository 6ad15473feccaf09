/*
 * Hands out one MailMessageIteratorCursor per mailing email, on demand. The enumerator is opened
 * once in the constructor, so each Next call advances through the sequence and returns null once
 * it is exhausted. For each entry Next creates a MailMessageLog, attaches it to the MailMessage
 * and renders the shared template renderer with that log's Id plus a tracking tag. It then copies
 * the rendered subject and body into the cursor before the next call overwrites them.
 */
namespace TalroDor.Web.Data
{
	using System.Collections.Generic;
	using System.Linq;

	using Interfaces;
	using Models;
	using TransferModels;

	public class MailMessageMailingEmailCollection : IMailMessageIteratorCollection
	{
		#region Fields

		private readonly IEnumerator<MailingEmail> _enumerator;

		private readonly MailMessage _mailMessage;

		private readonly IMailingEmailTemplateRenderer _mailingEmailTemplateRenderer;

		private readonly IEnumerable<MailingEmail> _mailingEmails;

		private readonly ITrackingImageTagProvider _trackingImageTagProvider;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Builds the default renderer and tracking-tag provider from the helper's unsubscribe and
		/// tracker URL formats.
		/// </summary>
		public MailMessageMailingEmailCollection(
			IEnumerable<MailingEmail> mailingEmails,
			MailMessage mailMessage,
			UrlFormatHelper urlFormatHelper)
			: this(
				mailingEmails,
				mailMessage,
				new MailingEmailTemplateRenderer(urlFormatHelper.UnsubscribeUrlFormat, mailMessage),
				new TrackingImageTagProvider(urlFormatHelper.TrackerUrlFormat))
		{
		}

		public MailMessageMailingEmailCollection(
			IEnumerable<MailingEmail> mailingEmails,
			MailMessage mailMessage,
			IMailingEmailTemplateRenderer mailingEmailTemplateRenderer,
			ITrackingImageTagProvider trackingImageTagProvider)
		{
			this._mailingEmails = mailingEmails;
			this._mailingEmailTemplateRenderer = mailingEmailTemplateRenderer;

			this._mailMessage = mailMessage;

			this._trackingImageTagProvider = trackingImageTagProvider;
			// The enumerator is taken here once, and the source is read one item at a time as Next
			// is called.
			this._enumerator = this._mailingEmails.GetEnumerator();
		}

		#endregion

		#region Public Methods and Operators

		public MailMessageIteratorCursor Next()
		{
			if (!this._enumerator.MoveNext())
			{
				return null;
			}

			// No status is set here; callers can mark the log through the returned cursor.
			var mailMessageLog = new MailMessageLog
									 {
										 MailMessageId = this._mailMessage.Id,
										 Address = this._enumerator.Current.EmailAddress,
										 LoookupIdentity = this._enumerator.Current.Id
									 };

			this._mailMessage.MailMessageLogs.Add(mailMessageLog);

			// Uses the Id the log holds straight after construction, both as the unsubscribe id
			// and to build the tracking tag. Nothing is inserted here.
			this._mailingEmailTemplateRenderer.Render(mailMessageLog.Id, this._trackingImageTagProvider.GetTrackingTag(mailMessageLog.Id));

			return new MailMessageIteratorCursor(
				this._enumerator.Current.EmailAddress,
				this._mailingEmailTemplateRenderer.Subject,
				this._mailingEmailTemplateRenderer.Body,
				mailMessageLog);
		}

		/// <summary>
		/// Builds a separate enumeration of the source, unaffected by how far Next has advanced.
		/// </summary>
		public IEnumerable<string> GetToAddresses()
		{
			return this._mailingEmails.Select(x => x.EmailAddress);
		}

		#endregion
	}
}
