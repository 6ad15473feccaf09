/*
 * Progress states of a device search; the attributes give labels read from DisplayResources keys.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Enums {
    public enum FindDeviceStatus {
        /// <summary>
        /// Idle has no Display attribute, so it carries no resource-backed label.
        /// </summary>
        Idle,

        [Display(Name = "Initializing", ResourceType = typeof(DisplayResources))]
        Initializing,

        [Display(Name = "FindingZigbeeDevices", ResourceType = typeof(DisplayResources))]
        SearchingZigbee,

        [Display(Name = "FindingShootingGalleryDevices", ResourceType = typeof(DisplayResources))]
        SearchingShootingGallery,
    }
}
