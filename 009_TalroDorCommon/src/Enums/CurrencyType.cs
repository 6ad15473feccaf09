/*
 * Currencies a facility computer can be set to, as stored in IFacilityComputer.CurrencyType. Each
 * currency is labelled through a DisplayResources key given as a literal string.
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Common.Enums
{
    public enum CurrencyType
    {
        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "USD")]
        Usd = 0,

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "EUR")]
        Eur = 1,

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "GBP")]
        Gbp = 2,

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "AUD")]
        Aud = 3,

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "CAD")]
        Cad = 4,

        /// <summary>
        /// NoCurrency keeps value 5, between Cad and Mxn. Every number here is set explicitly, so
        /// moving lines changes no stored value.
        /// </summary>
        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "NoCurrency")]
        NoCurrency = 5,

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "MXN")]
        Mxn = 6,

        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "AED")]
        Aed = 7,
        [Display(ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources), Name = "SAR")]
        Sar = 8,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        BitCoin = 9,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        USD = Usd,
        /// <summary>
        /// Aliases share a value with an earlier member. USD is 0 and AED is 7, so either spelling
        /// parses to the same value, and ToString on such a value may return either name.
        /// </summary>
        AED = Aed,
        /// <summary>
        /// Undefined is 5, the same value as NoCurrency.
        /// </summary>
        Undefined = NoCurrency
    }

}
