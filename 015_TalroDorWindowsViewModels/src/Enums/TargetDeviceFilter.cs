/*
 * Target list filters labelled from DisplayResources keys.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Enums {
    public enum TargetDeviceFilter {
        /// <summary>
        /// All, value 0, is the default and maps to the AllDevices key.
        /// </summary>
        [Display(Name = "AllDevices", ResourceType = typeof(DisplayResources))] All,
        [Display(Name = "Wired", ResourceType = typeof(DisplayResources))] Wired,
        [Display(Name = "Wireless", ResourceType = typeof(DisplayResources))] Wireless
    }
}
