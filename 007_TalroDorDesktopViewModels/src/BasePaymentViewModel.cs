/*
 * Holds one split payment: its number, amount, allocated tax, transaction type and processed
 * state, plus the pay and delete commands supplied by the owning screen. Display strings and the
 * cash, credit and gift-card processed flags are derived from HasProcessed and TransactionType, so
 * those setters list the derived properties as dependents. CompareTo orders payments by
 * PaymentNumber.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Helpers;
using System;
using System.Windows.Input;
using System.Xml.Serialization;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Star;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
	public class BasePaymentViewModel : BaseViewModel<BasePaymentViewModel>, IBasePayment, IComparable
	{
        public BasePaymentViewModel(ICommand payForSplitPaymentCommand, ICommand deleteSplitPaymentCommand, TransactionType transactionType)
        {
            PayForSplitPaymentCommand = payForSplitPaymentCommand;
            DeleteSplitPaymentCommand = deleteSplitPaymentCommand;
            TransactionType = transactionType;
        }

        public ICommand PayForSplitPaymentCommand
        {
            get => GetValue<ICommand>(c => c.PayForSplitPaymentCommand);
            set => SetValue(c => c.PayForSplitPaymentCommand, value);
        }
        public ICommand DeleteSplitPaymentCommand
        {
            get => GetValue<ICommand>(c => c.DeleteSplitPaymentCommand);
            set => SetValue(c => c.DeleteSplitPaymentCommand, value);
        }
        public TransactionType TransactionType
        {
            get => GetValue<TransactionType>(c => c.TransactionType);
            set => SetValue(c => c.TransactionType, value, c => c.HasProcessedCash, c => c.HasProcessedCredit, c => c.HasProcessedGiftCard);
        }
        public Guid? TransactionId { get; set; }
        public decimal Total
        {
            get => GetValue<decimal>(c => c.Total);
            // PaxReaderTotal is derived from Total, so it is listed as a dependent.
            set => SetValue(c => c.Total, value, c => c.PaxReaderTotal);
        }
		public decimal AllocatedTax
		{
			get => GetValue<decimal>(c => c.AllocatedTax);
			set => SetValue(c => c.AllocatedTax, value);
		}
		/// <summary>
		/// Whole cents for the card reader. Example: Total 12.345 rounds away from zero to 12.35,
		/// and times 100 gives 1235.
		/// </summary>
		public int PaxReaderTotal => (int)(Math.Round(Total, 2, MidpointRounding.AwayFromZero) * 100);
        public int PaymentNumber
        {
            get => GetValue<int>(c => c.PaymentNumber);
            set => SetValue(c => c.PaymentNumber, value, c => c.PaymentNumberDisplay);
        }
        public bool HasProcessed
        {
            get => GetValue<bool>(c => c.HasProcessed);
            set => SetValue(c => c.HasProcessed, value, c => c.PaymentButtonDisplay, c => c.HasProcessedCash, c => c.HasProcessedCredit, c => c.HasProcessedGiftCard, c => c.PayStatusDisplay);
        }
        public bool TotalPopupIsOpen
        {
            get => GetValue<bool>(c => c.TotalPopupIsOpen);
            set => SetValue(c => c.TotalPopupIsOpen, value);
		}
		public string PayStatusDisplay => HasProcessed ? DisplayResources.Paid : DisplayResources.Pay;
		/// <summary>
		/// True only after processing, and only for the plain and on-hold cash payment types.
		/// </summary>
		public bool HasProcessedCash => HasProcessed && (TransactionType == TransactionType.CashCustomPayment || TransactionType == TransactionType.OnHoldCashCustomPayment);
		/// <summary>
		/// Credit covers plain, tip, void-tip and on-hold credit types, each only once HasProcessed
		/// is true.
		/// </summary>
		public bool HasProcessedCredit => HasProcessed && (TransactionType == TransactionType.CreditCustomPayment || TransactionType == TransactionType.TipCreditCustomPayment || TransactionType == TransactionType.VoidTipCreditCustomPayment || TransactionType == TransactionType.OnHoldCreditCustomPayment);
		public bool HasProcessedGiftCard => HasProcessed && (TransactionType == TransactionType.GiftCardCustomPayment || TransactionType == TransactionType.OnHoldGiftCardCustomPayment);
        public string PaxTransactionId { get; set; }
        public string PaymentNumberDisplay => string.Format(DisplayResources.PaymentNumberDisplay, PaymentNumber);
		public string PaymentButtonDisplay => HasProcessed ? DisplayResources.Paid : DisplayResources.SelectPayment;
		public bool IsSavedInBarracks { get; set; }

		/// <summary>
		/// Orders by PaymentNumber: payment 3 against payment 1 returns 2, so it sorts after. A
		/// null argument returns 0, and the argument must be a BasePaymentViewModel or the cast
		/// throws.
		/// </summary>
		public int CompareTo(object obj)
        {
            var thisPayment = this;
            var otherPayment = (BasePaymentViewModel)obj;

            if (otherPayment == null)
                return 0;

            return thisPayment.PaymentNumber - otherPayment.PaymentNumber;
        }
	}
}
