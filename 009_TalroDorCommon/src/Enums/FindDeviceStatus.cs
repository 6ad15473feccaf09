/*
 * Stages of a device search. Three stages carry a DisplayResources label; Idle has none.
 */
using System.ComponentModel.DataAnnotations;

using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Enums
{
    public enum FindDeviceStatus
    {
        Idle,

        [Display(Name = nameof(DisplayResources.Initializing), ResourceType = typeof(DisplayResources))]
        Initializing,

        [Display(Name = nameof(DisplayResources.FindingZigbeeDevices), ResourceType = typeof(DisplayResources))]
        SearchingZigbee,

        [Display(Name = nameof(DisplayResources.FindingShootingGalleryDevices), ResourceType = typeof(DisplayResources))]
        SearchingShootingGallery,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        Finished = Idle,
        /// <summary>
        /// Finished equals Idle (0) and Active equals SearchingZigbee (2), so a status holding 2
        /// compares equal to both SearchingZigbee and Active.
        /// </summary>
        Active = SearchingZigbee
    }
}
