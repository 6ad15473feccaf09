using System;
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    /// <summary>
    /// Stored as a byte, so Individual takes 0xff, the largest value. Display names are resource
    /// keys looked up in DisplayResources, so renaming a key needs a matching resource entry.
    /// </summary>
    [Flags]
    public enum GunOutputMode : byte
    {
        /// <summary>
        /// Indoor Mode
        /// </summary>
        [Display(Name = "GunOutputModeIndoor", ResourceType = typeof(DisplayResources))]
        Indoor = 0,

        /// <summary>
        /// Outdoor Mode
        /// </summary>
        [Display(Name = "GunOutputModeOutdoor", ResourceType = typeof(DisplayResources))]
        Outdoor = 1,

        /// <summary>
        /// Custom Mode
        /// </summary>
        [Display(Name = "Custom", ResourceType = typeof(DisplayResources))]
        Custom = 2,

        /// <summary>
        /// Individual gun outputs customized
        /// </summary>
        [Display(Name = "GunOutputModeIndividual", ResourceType = typeof(DisplayResources))]
        Individual = 0xff
    }
}
