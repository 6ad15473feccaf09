using System;
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the valid session modes
    /// </summary>
    [Flags]
    public enum SessionMode
    {
        /// <summary>
        /// No Value
        /// </summary>
        None = 0x00,

        /// <summary>
        /// Tactical Mode
        /// </summary>
        [Display(Name = nameof(DisplayResources.Tactical), ResourceType = typeof(DisplayResources))]
        Tactical = 0x01,

        /// <summary>
        /// Apocalypse Mode
        /// </summary>
        [Display(Name = nameof(DisplayResources.Apocalypse), ResourceType = typeof(DisplayResources))]
        Apocalypse = 0x02,

        /// <summary>
        /// Management Mode
        /// </summary>
        [Display(Name = nameof(DisplayResources.Management), ResourceType = typeof(DisplayResources))]
        Management = 0x03,

        /// <summary>
        /// DraveZo Mode
        /// </summary>
        [Display(Name = nameof(DisplayResources.DraveZo), ResourceType = typeof(DisplayResources))]
        DraveZo = 0x04,

        /// <summary>
        /// Traditional Mode
        /// </summary>
        [Display(Name = nameof(DisplayResources.Traditional), ResourceType = typeof(DisplayResources))]
        Traditional = 0x05,

        /// <summary>
        /// All Session Modes
        /// </summary>
        All = int.MaxValue,

        // Members the other parts use; numbers after those already given.
        Arena = 6,
        ByPlayerCount = 7,
        Campaign = 8,
        ClubTeam = 9,
        Commando = 10,
        Corporate = 11,
        HighVolume = 12,
        IconSelection = 13,
        Individual = 14,
        Live = 15,
        Participation = 16,
        Practice = 17,
        Production = 18,
        Ranked = 19,
        Simple = 20,
        SinglePlayer = 21,
        Solo = 22,
        Standard = 23,
        Survival = 24,
        Tag = 25,
        Tcp = 26,
        Team = 27,
        Training = 28,
        Unknown = 29,
        Unranked = 30,
    }  
}
