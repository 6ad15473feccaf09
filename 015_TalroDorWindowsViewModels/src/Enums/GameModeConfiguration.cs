/*
 * Game mode variants, each labelled through a DisplayResources key; Normal is 0 and the default.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Enums {
    public enum GameModeConfiguration {
        [Display(Name = "Normal", ResourceType = typeof (DisplayResources))] Normal = 0,
        [Display(Name = "Halloween", ResourceType = typeof (DisplayResources))] Halloween = 1
    }
}
