/*
 * Two sync modes, Rfid being 0.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Enums {
    public enum SyncMode {
        /// <summary>
        /// Without ResourceType, the Display name "RFID" is used as given rather than looked up.
        /// </summary>
        [Display(Name = "RFID")] Rfid,
        [Display(Name = "Manual", ResourceType = typeof(DisplayResources))] Manual
    }
}
