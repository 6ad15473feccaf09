/*
 * Carries the card details of one credit-card payment. The first constructor makes an unprocessed
 * credit-card entry wired to the select and delete commands. The second rebuilds a payment that
 * already went through from a stored transaction: it has no commands, copies the transaction's
 * fields and sets HasProcessed. The members below satisfy the card payment interface as plain
 * properties.
 */
#nullable disable

namespace TalroDor.Desktop.ViewModels
{
	public class CreditCardPaymentViewModel : BasePaymentViewModel, PelbeNo.IO.Star.ICreditCardPayment
	{
		public CreditCardPaymentViewModel(System.Windows.Input.ICommand selectPaymentCommand, System.Windows.Input.ICommand deleteSplitPaymentCommand)
				: base(selectPaymentCommand, deleteSplitPaymentCommand, PelbeNo.Common.Enums.TransactionType.CREDIT_CARD)
		{
		}

		/// <summary>
		/// The transaction type comes from the stored record, not a fixed credit-card type.
		/// PaxTransactionId and Identifier both take TransactionIdentifier, and a null
		/// LastFourDigits is shown as "****".
		/// </summary>
		public CreditCardPaymentViewModel(TalroDor.Web.Data.Models.Transaction transaction) : base(null, null, transaction.Type)
		{
			TransactionId = transaction.Id;
			PaxTransactionId = transaction.TransactionIdentifier;
			Identifier = transaction.TransactionIdentifier;
			LastFourDigits = transaction.LastFourDigits ?? "****";
			ApplicationIdentifier = transaction.ApplicationIdentifier;
			ApplicationCryptogramType = transaction.ApplicationCryptogramType;
			ApplicationCryptogramValue = transaction.ApplicationCrptogramValue;
			CardType = transaction.CardType;
			// The stored entry and verification method values are cast straight to their enums.
			CreditCardEntryMethodType = (PelbeNo.Common.Enums.CreditCardEntryMethodType)transaction.CreditCardEntryMethodType;
			CreditCardVerificationMethod = (PelbeNo.Common.Enums.CreditCardVerificationMethod)transaction.CreditCardVerificationMethod;
			RemainingBalance = transaction.RemainingBalance;
			ApprovalCode = transaction.ApprovalCode;
			CardHolderName = transaction.CardHoldersName;
			SignatureImage = transaction.SignatureImage;
			Total = transaction.Amount;
			HasProcessed = true;
		}

		#region ICreditCardPayment Members

		public string Identifier { get; set; }

		public string LastFourDigits { get; set; }

		public string ApplicationIdentifier { get; set; }

		public string ApplicationCryptogramType { get; set; }

		public string ApplicationCryptogramValue { get; set; }

		public string CardType { get; set; }

		public PelbeNo.Common.Enums.CreditCardEntryMethodType CreditCardEntryMethodType { get; set; }

		public PelbeNo.Common.Enums.CreditCardVerificationMethod CreditCardVerificationMethod { get; set; }

		public string ApprovalCode { get; set; }

		public string CardHolderName { get; set; }

		/// <summary>
		/// Neither constructor sets Token or ExpirationDate, so they keep their defaults until set
		/// from outside.
		/// </summary>
		public string Token { get; set; }

		public System.DateTime? ExpirationDate { get; set; }

		public string RemainingBalance { get; set; }

		public byte[] SignatureImage { get; set; }
		#endregion ICreditCardPayment Members

	}
}
