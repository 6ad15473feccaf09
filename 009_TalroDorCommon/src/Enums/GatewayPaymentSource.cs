/*
 * Payment gateways a facility computer can use, each with an explicit number that a stored setting
 * depends on. Members 0 to 10 get a DisplayResources label.
 */
using System.ComponentModel.DataAnnotations;

using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    public enum GatewayPaymentSource
    {
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.AuthorizeDotNet))]
        AuthorizeDotNet = 0,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Heartland))]
        Heartland = 1,


        /// <summary>
        /// GiftCard, SalesVu, GiftTicket and Groupon set Display Order to -1. The others leave it
        /// unset, so DisplayAttribute.GetOrder returns -1 for these four and null for the rest.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.GiftCard), Order = -1)]

        GiftCard = 2,


        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Square))]
        Square = 3,
        
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.SalesVU), Order = -1)]
        SalesVu = 4,

        /// <summary>
        /// GiftTicket takes its label from the SessionTicket resource, not from a resource named
        /// after itself.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.SessionTicket), Order = -1)]
        GiftTicket = 5,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Groupon), Order = -1)]
        Groupon = 6,
        
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.OpenPay))]
        OpenPay = 7,
        
        /// <summary>
        /// NetworkInternationalDubai uses the plain NetworkInternational label.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.NetworkInternational))]
        NetworkInternationalDubai = 8,
        
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.PayBright))]
        PayBright = 9,
        
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.CardPointe))]
        CardPointe = 10,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        None = 11,
        /// <summary>
        /// TalroDorInternal through BitCoin, like None, have no Display attribute, so a Display
        /// name lookup finds nothing for values 11 to 16.
        /// </summary>
        TalroDorInternal = 12,
        Windows = 13,
        ExtremeBomber = 14,
        EmvTerminal = 15,
        BitCoin = 16
    }
}
