/*
 * Holds the gift card details shown on the desktop. The constructor copies a transport model's
 * fields into bindable properties. When no model is given, it leaves the other properties unset
 * and only fills in a not-found message. ClearResults later resets the redeem flag, message and
 * both amounts, while GiftCardId and RedeemCode are kept.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.TransferModels;
using System;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class GiftCardViewModel : BaseViewModel<GiftCardViewModel>
    {
        public GiftCardViewModel(GiftCardTransportModel model)
        {
            // A null model means the card lookup returned nothing, so only Message is set, to the
            // localized not-found text.
            if (model == null)
			{
                Message = DisplayResources.GiftCardNotFound;
			}
            else
            {
                GiftCardId = model.GiftCardId;
                StartingValue = model.StartingValue;
                CurrentValue = model.CurrentValue;
                RedeemCode = model.RedeemCode;
                CanRedeem = model.CanRedeem;
                Message = model.Message;
            }
        }
        public Guid GiftCardId
        {
            get => GetValue<Guid>(c => c.GiftCardId);

            set => SetValue(c => c.GiftCardId, value);
        }

        public decimal StartingValue
        {
            get => GetValue<decimal>(c => c.StartingValue);

            set => SetValue(c => c.StartingValue, value);
        }

        public decimal CurrentValue
        {
            get => GetValue<decimal>(c => c.CurrentValue);

            set => SetValue(c => c.CurrentValue, value);
        }

        public string RedeemCode
        {
            get => GetValue<string>(c => c.RedeemCode);

            set => SetValue(c => c.RedeemCode, value);
        }

        public bool CanRedeem
        {
            get => GetValue<bool>(c => c.CanRedeem);

            set => SetValue(c => c.CanRedeem, value);
        }

        public string Message
        {
            get => GetValue<string>(c => c.Message);

            set => SetValue(c => c.Message, value);
        }

        /// <summary>
        /// Blanks the result fields shown to the user but leaves GiftCardId and RedeemCode as they
        /// are.
        /// </summary>
        public void ClearResults()
		{
            CanRedeem = false;
            Message = string.Empty;
            CurrentValue = decimal.Zero;
            StartingValue = decimal.Zero;
		}
    }
}
