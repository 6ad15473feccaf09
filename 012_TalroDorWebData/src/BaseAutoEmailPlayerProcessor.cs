/*
 * Holds the per-player state and the persistence helpers that auto-email processors share.
 * UpdateCurrentPlayer wraps a ranking in CurrentContext, and every member that reads the email
 * address, player id or lookup identity depends on it, so it must be called first for each player.
 * An in-memory set of sent addresses lasts as long as the instance and backs duplicate detection.
 * Inserts go through the auto-email service and sends go through the SMTP provider.
 */
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data
{
	using System.Collections.Generic;
	using Enums;
	using TalroDor.Web.FrostyApi.Data.Common.Enums;
	using Interfaces;
	using Models;
	using Services;
	using TransferModels;

	public abstract class BaseAutoEmailPlayerProcessor
	{
		#region Fields

		private readonly IAutoEmailService _autoEmailService;
		/// <summary>
		/// Addresses this instance has already emailed. It uses the default string comparer, so
		/// addresses that differ only in letter case count as distinct.
		/// </summary>
		private readonly ISet<string> _sentHashSet;
		private readonly ISmtpProvider _smtpProvider;

		#endregion

		#region Constructors and Destructors

		protected BaseAutoEmailPlayerProcessor(IAutoEmailService autoEmailService, ISmtpProvider smtpProvider, MailMessage mailMessage)
		{
			_autoEmailService = autoEmailService;
			_smtpProvider = smtpProvider;

			MailMessage = mailMessage;
			_sentHashSet = new HashSet<string>();
		}

		#endregion

		#region Public Properties

		public GlobalPlayerRankingDataContext CurrentContext { get; private set; }

		public MailMessage MailMessage { get; private set; }

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// Overload used for successful sends; it logs an empty message.
		/// </summary>
		public void AddPlayerLog(int playerId, CouponGroupType couponGroupType)
		{
			this.AddPlayerLog(playerId, couponGroupType, string.Empty);
		}

		public void AddPlayerLog(int playerId, CouponGroupType couponGroupType, string message)
		{
			var playerLog = new PlayerAutoEmailLog { CouponGroupType = couponGroupType, PlayerId = playerId, Message = message };
			this.InsertPlayerLog(playerLog);
		}

		/// <summary>
		/// The log is marked Sent before any mail goes out. It is both added to the MailMessage's
		/// MailMessageLogs collection and inserted through the service.
		/// </summary>
		public MailMessageLog CreateMailMessageLog()
		{
			var mailMessageLog = new MailMessageLog
									 {
										 Address = this.CurrentContext.EmailAddress,
										 LoookupIdentity = this.CurrentContext.LookupIdentity,
										 MailMessageId = this.MailMessage.Id,
										 MessageStatus = MessageStatus.Sent
									 };

			this.MailMessage.MailMessageLogs.Add(mailMessageLog);
			this.InsertMailMessageLog(mailMessageLog);
			return mailMessageLog;
		}

		public void UpdateCurrentPlayer(GlobalPlayerRanking globalPlayerRanking)
		{
			// Replaces the previous context on each call, so the calls that follow work on this
			// ranking only.
			this.CurrentContext = new GlobalPlayerRankingDataContext(globalPlayerRanking);
		}

		#endregion

		#region
		protected bool AddEmailToSent()
		{
			// HashSet.Add returns false and leaves the set unchanged when the address is already
			// present.
			return this._sentHashSet.Add(this.CurrentContext.EmailAddress);
		}

		/// <summary>
		/// Dereferences facility to pass its Id, so facility must not be null.
		/// </summary>
		protected MatchDataTransportModel GetMatchDataTransportModelForPlayer(Facility facility, Player player)
		{
			return this._autoEmailService.GetMatchDataTransportModelForPlayer(facility.Id, player);
		}

		protected void InsertCoupon(Coupon coupon)
		{
			this._autoEmailService.InsertCoupon(coupon);
		}

		protected void InsertMailMessageLog(MailMessageLog mailMessageLog)
		{
			this._autoEmailService.InsertMailMessageLog(mailMessageLog);
		}

		protected void InsertPlayerLog(PlayerAutoEmailLog playerLog)
		{
			this._autoEmailService.InsertPlayerLog(playerLog);
		}

		protected void SendGeneralHtmlMessage(string toAddress, string subject, string body)
		{
			this._smtpProvider.SendGeneralHtmlMessage(toAddress, subject, body);
		}

		protected bool SentContainsEmailAddress()
		{
			return this._sentHashSet.Contains(this.CurrentContext.EmailAddress);
		}
		#endregion
	}
}
