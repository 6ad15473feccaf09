/*
 * Device list filters labelled from DisplayResources; All, value 0, is the default and maps to the
 * AllDevices key.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Enums {
    public enum HostDeviceFilter {
        [Display(Name = "AllDevices", ResourceType = typeof(DisplayResources))] All,
        [Display(Name = "CalnoNex", ResourceType = typeof(DisplayResources))] CalnoNex,
        [Display(Name = "IrTactical", ResourceType = typeof(DisplayResources))] IrTactical
    }
}
