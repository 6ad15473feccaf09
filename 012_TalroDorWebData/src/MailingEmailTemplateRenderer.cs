/*
 * Fills the two placeholders of an email template, %TRACKER% and %UNSUBSCRIBEURL%, and exposes the
 * rendered subject and body. The raw subject and body are stored untouched, so every Render call
 * starts from the originals. Results land in Subject and Body, which stay null until Render first
 * runs and are overwritten by each later call.
 */
using System;

namespace TalroDor.Web.Data
{
	using System.Collections.Generic;

	using Interfaces;
	using Models;
	using PelbeNo.Common.Extensions;
	using Common.Helpers;

	using Common.Interfaces;

	public class MailingEmailTemplateRenderer : IMailingEmailTemplateRenderer
	{
		#region Fields

		private readonly string _body;

		private readonly string _subject;

		private readonly ITemplateRenderer _templateRenderer;

		private readonly string _unsubscribeUrlFormat;

		#endregion

		#region Constructors and Destructors

		public MailingEmailTemplateRenderer(string unsubscribeUrlFormat, MailMessage mailMessage)
			: this(
				new TemplateRenderer(GetDefaultTemplateDictionary()),
				unsubscribeUrlFormat,
				mailMessage.Subject,
				mailMessage.TemplateBody)
		{
		}

		public MailingEmailTemplateRenderer(
			ITemplateRenderer templateRenderer,
			string unsubscribeUrlFormat,
			string subject,
			string body)
		{
			this._templateRenderer = templateRenderer;
			this._unsubscribeUrlFormat = unsubscribeUrlFormat;
			this._subject = subject;
			this._body = body;
		}

		#endregion

		#region Public Properties

		public string Body { get; private set; }

		public string Subject { get; private set; }

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// Both placeholder values are assigned before either template is rendered, so subject and
		/// body see the same tracker and unsubscribe values.
		/// </summary>
		public void Render(Guid unsubscribeId, string trackerUrl)
		{
			this._templateRenderer["%TRACKER%"] = trackerUrl;
			// The unsubscribe id is formatted into the URL format's slot through FormatWith.
			this._templateRenderer["%UNSUBSCRIBEURL%"] = this._unsubscribeUrlFormat.FormatWith(unsubscribeId);

			this.Subject = this._templateRenderer.Render(this._subject);
			this.Body = this._templateRenderer.Render(this._body);
		}

		#endregion

		#region Methods

		private static Dictionary<string, string> GetDefaultTemplateDictionary()
		{
			// Default entries for the two placeholders, both empty until Render assigns them.
			return new Dictionary<string, string> { { "%TRACKER%", string.Empty }, { "%UNSUBSCRIBEURL%", string.Empty } };
		}

		#endregion
	}
}
