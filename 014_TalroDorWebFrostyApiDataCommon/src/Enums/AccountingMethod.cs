/*
 * Two accounting choices, each shown through a DisplayResources entry; the implicit values are
 * Accrual 0 and Cash 1.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum AccountingMethod
    {
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Accrual))]
        Accrual,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Cash))]
        Cash,
    }
}
