/*
 * Defines the receipt data a sale hands to the printer code. It covers header text, totals and
 * tax, cash or card payment details, policies and the IOrderItem lines. The get-only members at
 * the end expose further order, refund, payment and cashier details.
 */
using System;
using System.Collections.Generic;

namespace PelbeNo.IO.Star
{
    public interface IReceipt
    {
        string CompanyName { get; set; }
        string AddressLine1 { get; set; }
        string CityStateZip { get; set; }
        decimal SalesTax { get; set; }
        decimal SubTotal { get; set; }
        decimal Total { get; set; }
        string CreditCardInformation { get; set; }
        string RefundPolicy { get; set; }
        string ExchangePolicy { get; set; }
        DateTime DateTime { get; set; }
        decimal CashChange { get; set; }
        decimal CashReceived { get; set; }
        /// <summary>
        /// PrintReceipt loops over this once and writes one row per item, so a null value makes
        /// that loop throw.
        /// </summary>
        IEnumerable<IOrderItem> OrderItems { get; set; }
        // Read by the desktop receipt printer (TalroDor.Desktop.ViewModels ReceiptPrinterHelper).
        decimal FacilityTaxPercentage { get; }
        string FacilityPhoneNumber { get; }
        decimal DiscountAmount { get; }
        int OrderNumber { get; }
        bool IsRefund { get; }
        /// <summary>
        /// Nullable, so a receipt can carry no refund time.
        /// </summary>
        DateTime? RefundedDateTime { get; }
        IEnumerable<IBasePayment> AppliedPayments { get; }
        string Cashier { get; }
    }
}
