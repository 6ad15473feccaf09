/*
 * Sends one auto-email per player ranking for a single coupon group and facility.
 * ProcessGlobalPlayerRanking first loads the ranking into the base class's current context and
 * then checks this instance's set of sent addresses. A repeated address only gets an error player
 * log. A new address gets a freshly generated and inserted coupon, a mail message log, a rendered
 * subject and body sent over SMTP, an entry in the sent set and a plain player log. The template
 * renderer is shared state, so UpdateTemplateRenderer must run before SendEmail for Render to see
 * the current player's coupon and log.
 */
namespace TalroDor.Web.Data
{
	using Interfaces;
	using Models;
	using Services;
	using PelbeNo.Common.Extensions;

	public class AutoEmailPlayerProcessor : BaseAutoEmailPlayerProcessor, IAutoEmailPlayerProcessor
	{
		#region Constants

		/// <summary>
		/// Composite format with one slot, which FormatWith fills with the current email address.
		/// </summary>
		private const string ErrorDuplicateEmailMessage = "Attempted to send a duplicate email address: {0}";

		#endregion

		#region Fields

		private readonly IAutoEmailTemplateRenderer _autoEmailTemplateRenderer;
		private readonly CouponGroup _couponGroup;
		private readonly IUniqueCodeHelper _uniqueCodeHelper;
		private readonly Facility _facility;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Convenience overload. It supplies a UniqueCodeHelper built with 6 and a new
		/// SmtpProvider, then delegates to the full constructor.
		/// </summary>
		public AutoEmailPlayerProcessor(IAutoEmailTemplateRenderer autoEmailTemplateRenderer, MailMessage mailMessage, IAutoEmailService autoEmailService, CouponGroup couponGroup, Facility facility)
			: this(autoEmailTemplateRenderer, new UniqueCodeHelper(6), mailMessage, autoEmailService, new SmtpProvider(), couponGroup, facility)
		{
		}

		public AutoEmailPlayerProcessor(IAutoEmailTemplateRenderer autoEmailTemplateRenderer, IUniqueCodeHelper uniqueCodeHelper, MailMessage mailMessage, IAutoEmailService autoEmailService, ISmtpProvider smtpProvider, CouponGroup couponGroup, Facility facility)
			: base(autoEmailService, smtpProvider, mailMessage)
		{
			_autoEmailTemplateRenderer = autoEmailTemplateRenderer;
			_uniqueCodeHelper = uniqueCodeHelper;
			_couponGroup = couponGroup;
			_facility = facility;
		}
		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// Reads CurrentContext, so UpdateCurrentPlayer must have run first. The log carries the
		/// formatted duplicate message instead of the empty one used for successful sends.
		/// </summary>
		public void AddErrorDuplicateEmailAddressPlayerLog()
		{
			this.AddPlayerLog(this.CurrentContext.PlayerId, this._couponGroup.CouponGroupType, ErrorDuplicateEmailMessage.FormatWith(this.CurrentContext.EmailAddress));
		}


		/// <summary>
		///     Generates a coupon and associates it with the current couponGroup for distribution.
		/// </summary>
		public Coupon GenerateCouponCode()
		{
			var coupon = this.CreateCouponForGroup();
			this.InsertCoupon(coupon);
			return coupon;
		}

		/// <summary>
		/// Builds the coupon in memory only, with AmountIssued fixed at 1. GenerateCouponCode is
		/// the path that also inserts it.
		/// </summary>
		public Coupon CreateCouponForGroup()
		{
			var nextRedeemCode = this._uniqueCodeHelper.Generate();
		
			return new Coupon { CouponGroupId = _couponGroup.Id, CouponGroup = _couponGroup, RedeemCode = nextRedeemCode, AmountIssued = 1 };
		}

		public void ProcessGlobalPlayerRanking(GlobalPlayerRanking globalPlayerRanking)
		{
			this.UpdateCurrentPlayer(globalPlayerRanking);

			// The duplicate check runs before any coupon or log is created, so a repeated address
			// uses up no redeem code.
			if (this.SentContainsEmailAddress())
			{
				this.AddErrorDuplicateEmailAddressPlayerLog();
			}
			else
			{
				this.UpdateTemplateRenderer();
				this.SendEmail();
				// Reached only after SendEmail returns. If sending throws, the address never
				// enters the set, and the coupon and mail message log inserted earlier are not
				// undone here.
				this.AddEmailToSent();
				this.AddPlayerLog(this.CurrentContext.PlayerId, this._couponGroup.CouponGroupType);
			}
		}

		public void SendEmail()
		{
			// Both are rendered from the MailMessage's own Subject and Body on each call, so the
			// MailMessage is left unchanged from one player to the next.
			var actualSubject = this._autoEmailTemplateRenderer.Render(this.MailMessage.Subject);
			var actualBody = this._autoEmailTemplateRenderer.Render(this.MailMessage.Body);

			this.SendGeneralHtmlMessage(this.CurrentContext.EmailAddress, actualSubject, actualBody);
		}

		public void UpdateTemplateRenderer()
		{
			// The coupon is inserted and the mail message log is created before the renderer is
			// updated, so both are handed to the renderer together with the ranking and facility.
			var coupon = this.GenerateCouponCode();
			var mailMessageLog = this.CreateMailMessageLog();

			this._autoEmailTemplateRenderer.Update(this.CurrentContext.GlobalPlayerRanking, coupon, this._facility, mailMessageLog);
		}

		#endregion
	}
}
