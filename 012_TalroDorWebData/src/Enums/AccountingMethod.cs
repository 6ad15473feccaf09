/*
 * Lists two accounting methods, Accrual (0) and Cash (1), each with a display name looked up in
 * DisplayResources.
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Enums
{
    public enum AccountingMethod
    {
        [Display(Name = "Accrual", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Accrual = 0,

        [Display(Name = "Cash", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Cash = 1,
    }
}
