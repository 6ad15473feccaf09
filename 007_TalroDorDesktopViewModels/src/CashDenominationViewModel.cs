/*
 * Represents one cash payment option or one recorded cash transaction. The first constructor
 * builds a fixed-denomination choice whose label is its amount, formatted in the default currency,
 * or "FREE" when the total is zero. The second builds an open "Other" entry that asks for a
 * calculator on selection. The third wraps an existing Transaction: it copies the transaction's
 * id, amount and type, marks it processed and passes no commands. In every case the pay and delete
 * commands, and the transaction type, go to BasePaymentViewModel.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using PelbeNo.Common.Languages;

using TalroDor.Common.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Web.Data.Models;

using TransactionType = PelbeNo.Common.Enums.TransactionType;

namespace TalroDor.Desktop.ViewModels
{
    public class CashDenominationViewModel : BasePaymentViewModel
    {
        public CashDenominationViewModel(decimal denominationValue, decimal total, ICommand selectCashDenominationCommand, ICommand payForSplitPaymentCommand, ICommand deleteSplitPaymentCommand) : base(payForSplitPaymentCommand, deleteSplitPaymentCommand, TransactionType.Cash)
        {
            var format = CurrencyHelper.ToFormat(CurrencyHelper.DefaultCurrency);
            DenominationValue = denominationValue;
            Total = total;
            // The zero check uses Total, not DenominationValue, so a zero total shows "FREE"
            // whatever denomination was passed.
            DisplayName = Total == decimal.Zero ? "FREE" : DenominationValue.ToString(format);
            SelectCashDenominationCommand = selectCashDenominationCommand;
        }

        /// <summary>
        /// selectPaymentCommand is passed into the base in the same position that the first
        /// constructor uses for the split-payment pay command.
        /// </summary>
        public CashDenominationViewModel(ICommand selectCashDenominationCommand, ICommand selectPaymentCommand, ICommand deleteSplitPaymentCommand) : base(selectPaymentCommand, deleteSplitPaymentCommand, TransactionType.Cash)
        {
            DisplayName = DisplayResources.Other;
            SelectCashDenominationCommand = selectCashDenominationCommand;
            ShowCalculatorOnSelect = true;
        }

        /// <summary>
        /// The type comes from the transaction itself rather than being fixed to Cash as in the
        /// other constructors.
        /// </summary>
        public CashDenominationViewModel(Transaction transaction) : base(null, null, transaction.Type)
        {
            TransactionId = transaction.Id;
            Total = transaction.Amount;
            HasProcessed = true;
        }

        public decimal DenominationValue { get => GetValue<CashDenominationViewModel, decimal>(c => c.DenominationValue); set => SetValue<CashDenominationViewModel, decimal>(c => c.DenominationValue, value); }

        public ICommand SelectCashDenominationCommand { get => GetValue<CashDenominationViewModel, ICommand>(c => c.SelectCashDenominationCommand); set => SetValue<CashDenominationViewModel, ICommand>(c => c.SelectCashDenominationCommand, value); }

        public string DisplayName { get => GetValue<CashDenominationViewModel, string>(c => c.DisplayName); set => SetValue<CashDenominationViewModel, string>(c => c.DisplayName, value); }

        public bool ShowCalculatorOnSelect { get => GetValue<CashDenominationViewModel, bool>(c => c.ShowCalculatorOnSelect); set => SetValue<CashDenominationViewModel, bool>(c => c.ShowCalculatorOnSelect, value); }
    }
}
