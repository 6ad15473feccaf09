/*
 * Payment contract with a transaction type and a decimal total.
 */
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Star
{
    public interface IBasePayment
    {
        TransactionType TransactionType { get; set; }
        decimal Total { get; set; }

    }
}
