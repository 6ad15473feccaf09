/*
 * Enumerates the currency codes a value can carry, each member labelled for display by the
 * DisplayResources entry its attribute names; members take default values, so Usd is 0 and
 * NoCurrency is 5.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Enums
{
    public enum CurrencyType
    {
        [Display(ResourceType = typeof (DisplayResources), Name = "USD")] Usd,
        [Display(ResourceType = typeof (DisplayResources), Name = "EUR")] Eur,
        [Display(ResourceType = typeof (DisplayResources), Name = "GBP")] Gbp,
        [Display(ResourceType = typeof (DisplayResources), Name = "AUD")] Aud,
        [Display(ResourceType = typeof (DisplayResources), Name = "CAD")] Cad,
        [Display(ResourceType = typeof (DisplayResources), Name = "NoCurrency")] NoCurrency
    }
}
