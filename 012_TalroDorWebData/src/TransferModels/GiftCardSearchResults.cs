/*
 * Holds the fixed outcome of a gift card lookup: a success flag, a message, and optionally the
 * card and its transactions. Unless they are passed, the message is empty and the card and
 * transactions are null, so a failure can be built from the flag alone.
 */
using System.Collections.Generic;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class GiftCardSearchResults
    {
        #region Constructors

        public GiftCardSearchResults(bool successful, string message = "", GiftCard giftCard = null, IEnumerable<Transaction> transactions = null)
        {
            Successful = successful;
            Message = message;
            GiftCard = giftCard;
            Transactions = transactions;
        }

        #endregion

        #region Public Properties

        public GiftCard GiftCard { get; }

        public string Message { get; }

        public bool Successful { get; }

        public IEnumerable<Transaction> Transactions { get; }

        #endregion
    }
}
