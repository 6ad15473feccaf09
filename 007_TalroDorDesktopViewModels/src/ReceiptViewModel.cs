/*
 * Holds the values a printed receipt shows, as an IReceipt, and fills most of them from an order
 * view model. UpdateReceipt copies the order's items, payments, amounts, refund state and cashier,
 * then sets the cash fields from the current payment only when that payment is a cash payment, and
 * zeroes them otherwise. The header, policy and card fields are not touched by UpdateReceipt and
 * keep whatever a caller assigned.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Star;

namespace TalroDor.Desktop.ViewModels
{
	public class ReceiptViewModel : IReceipt
	{
		public string CompanyName { get; set; }
		public string AddressLine1 { get; set; }
		public string CityStateZip { get; set; }
		public decimal SalesTax { get; set; }
		public decimal FacilityTaxPercentage { get; set; }
		public string FacilityPhoneNumber { get; set; }
		public decimal SubTotal { get; set; }
		public decimal DiscountAmount { get; set; }
		public decimal Total { get; set; }
		public string CreditCardInformation { get; set; }
		public string RefundPolicy { get; set; }
		public DateTime DateTime { get; set; }
		public decimal CashChange { get; set; }
		public decimal CashReceived { get; set; }
		public int OrderNumber { get; set; }
		public bool IsRefund { get; set; }
		public DateTime? RefundedDateTime { get; set; }
		public string ApplicationIdentifier { get; set; }
		public string ApplicationCryptogramType { get; set; }
		public string ApplicationCrptogramValue { get; set; }
		public string CardType { get; set; }
		public CreditCardEntryMethodType CreditCardEntryMethodType { get; set; }
		public CreditCardVerificationMethod CreditCardVerificationMethod { get; set; }
		public string RemainingBalance { get; set; }
		public string ApprovalCode { get; set; }
		public byte[] SignatureImage { get; set; }
		public IEnumerable<IOrderItem> OrderItems { get; set; }
		public IEnumerable<IBasePayment> AppliedPayments { get; set; }
		public string ExchangePolicy { get; set; }
		public string Cashier { get; set; }

		/// <summary>
		///     Updates the receipt with the current values on the order.
		/// </summary>
		/// <param name="orderViewModel"></param>
		public void UpdateReceipt(OrderViewModel orderViewModel)
		{
			OrderItems = orderViewModel.OrderItemViewModels;
			AppliedPayments = orderViewModel.AppliedPayments;
			DateTime = orderViewModel.DateTime;
			SalesTax = orderViewModel.Tax;
			FacilityTaxPercentage = orderViewModel.FacilityTaxPercentage;
			FacilityPhoneNumber = orderViewModel.FacilityPhoneNumber;
			SubTotal = orderViewModel.SubTotal;
			DiscountAmount = orderViewModel.DiscountAmount;
			Total = orderViewModel.Total;
			OrderNumber = orderViewModel.OrderNumber;
			IsRefund = orderViewModel.IsRefunded;
			RefundedDateTime = orderViewModel.RefundedDateTime;
			Cashier = orderViewModel.Cashier;

			// The cast below relies on a cash-payment transaction being handled by a
			// CashDenominationViewModel, whose DenominationValue is the cash handed over.
			if (orderViewModel.CurrentPaymentProcessingViewModel.TransactionType == TransactionType.CashPayment)
			{
				var cash = (CashDenominationViewModel)orderViewModel.CurrentPaymentProcessingViewModel;
				CashReceived = cash.DenominationValue;
				// Change uses the cash payment's own Total and never goes negative: 20.00 received
				// on 13.50 gives 6.50, while 10.00 on 13.50 gives 0 rather than -3.50.
				CashChange = Math.Max(0, CashReceived - cash.Total);
			}
			else
			{
				// Zeroing both keeps cash amounts from an earlier cash update off a receipt for a
				// non-cash payment.
				CashReceived = 0;
				CashChange = 0;
			}
		}
	}
}
