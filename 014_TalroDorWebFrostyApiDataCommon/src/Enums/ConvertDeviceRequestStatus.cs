/*
 * States of a device conversion request; the first four have display resources.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum ConvertDeviceRequestStatus
    {
        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.PendingApproval))]
        PendingApproval,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Approved))]
        Approved,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Denied))]
        Denied,

        [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.Complete))]
        Complete,

        /// <summary>
        /// Value 4 and carries no Display attribute, unlike the other members.
        /// </summary>
        NotFound,
    }
}
