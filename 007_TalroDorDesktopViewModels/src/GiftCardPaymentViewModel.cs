/*
 * Holds one gift-card payment. The first constructor makes a pending split payment from a
 * looked-up card and an amount. The second rebuilds a payment that already went through from a
 * stored transaction and card; it keeps only the tail of the redeem code and blocks redemption.
 * ToGiftCardTransportModel copies the five card fields back into a transport model.
 */
#nullable disable

using System;

namespace TalroDor.Desktop.ViewModels
{
	public class GiftCardPaymentViewModel : BasePaymentViewModel, PelbeNo.IO.Star.IGiftCardPayment
	{
		public GiftCardPaymentViewModel(GiftCardViewModel transportModel, decimal total, System.Windows.Input.ICommand payForSplitPaymentCommand, System.Windows.Input.ICommand deleteSplitPaymentCommand)
				: base(payForSplitPaymentCommand, deleteSplitPaymentCommand, PelbeNo.Common.Enums.TransactionType.GiftCard)
		{
			GiftCardId = transportModel.GiftCardId;
			StartingValue = transportModel.StartingValue;
			CurrentValue = transportModel.CurrentValue;
			RedeemCode = transportModel.RedeemCode;
			CanRedeem = transportModel.CanRedeem;
			Total = total;
		}

		public GiftCardPaymentViewModel(Web.Data.Models.Transaction transaction, Web.Data.TransferModels.GiftCardTransportModel giftCard) : base(null, null, transaction.Type)
		{
			TransactionId = transaction.Id;
			Total = transaction.Amount;
			GiftCardId = giftCard.GiftCardId;
			StartingValue = giftCard.StartingValue;
			CurrentValue = giftCard.CurrentValue;
			// Keeps the last four characters. Example: "ABCDEFGH" becomes "EFGH"; a
			// three-character code gives Max(-1, 0) = 0 and stays whole; null stays null through
			// ?.
			RedeemCode = giftCard.RedeemCode?.Substring(Math.Max(giftCard.RedeemCode.Length-4,0));
			CanRedeem=false;
			HasProcessed = true;
		}

		#region IGiftCardPayment Members

		public Guid GiftCardId { get; set; }

		public decimal StartingValue { get; set; }

		public decimal CurrentValue { get; set; }

		public string RedeemCode { get; set; }

		public bool CanRedeem { get; set; }

		/// <summary>
		/// RedeemCode is copied as held, so for a rebuilt payment the model carries only the
		/// shortened code.
		/// </summary>
		public Web.Data.TransferModels.GiftCardTransportModel ToGiftCardTransportModel()
		{
			return new Web.Data.TransferModels.GiftCardTransportModel
			{
				CurrentValue = CurrentValue,
				CanRedeem = CanRedeem,
				GiftCardId = GiftCardId,
				RedeemCode = RedeemCode,
				StartingValue = StartingValue
			};
		}

		#endregion IGiftCardPayment Members
	}
}
