/*
 * Pairs a gift card's id with its redeem code for transfer.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class GiftCardRedeemCodeTransportModel
    {
        #region Public Properties

        public Guid GiftCardId { get; set; }

        public string RedeemCode { get; set; }

        #endregion
    }
}
