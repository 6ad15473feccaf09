/*
 * Statuses for a device conversion request, numbered 0 to 4. The first four carry localized
 * Display names, while NotFound alone has no Display attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Data.Enums
{
    public enum ConvertDeviceRequestStatus
    {
        [Display(Name = "PendingApproval", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        PendingApproval = 0,

        [Display(Name = "Approved", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Approved = 1,

        [Display(Name = "Denied", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Denied = 2,

        [Display(Name = "Complete", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        Complete = 3,

        NotFound = 4
    }
}
