/*
 * Target kinds 1 and 2; default value 0 names neither.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Enums {
    public enum TargetType {
        GoodGuy = 1,
        BadGuy = 2
    }
}
