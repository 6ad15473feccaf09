/*
 * Marks session modes as a flags enum, so values can be combined and tested bitwise, with display
 * names taken from DisplayResources.
 */
using System;
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Enums
{
    [Flags]
    public enum SessionMode
    {
        None = 0,
        [Display(Name = "Tactical", ResourceType = typeof(DisplayResources))]
        Tactical = 1,
        [Display(Name = "Apocalypse", ResourceType = typeof(DisplayResources))]
        Apocalypse = 2,
        [Display(Name = "Management", ResourceType = typeof(DisplayResources))]
        Management = 3,
        [Display(Name = "DraveZo", ResourceType = typeof(DisplayResources))]
        DraveZo = 4,
        /// <summary>
        /// int.MaxValue sets all 31 low bits, so a bitwise test against All passes for every
        /// positive mode value.
        /// </summary>
        All = int.MaxValue
    }
}
