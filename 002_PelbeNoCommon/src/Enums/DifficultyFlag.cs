using System;
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// The difficulty selected at the beginning of the game
    /// </summary>
    /// <remarks>
    /// NOTE:  Be sure to update the numbering in the class for multi-selection games. There is an operation in the
    /// code that checks for > 0, so the value of None must NOT be 1
    /// </remarks>
    [Flags]
    public enum DifficultyFlag
    {
        /// <summary>
        /// Display names follow the tier that shares each bit, so None shows as Recruit; None must
        /// stay zero because code checks for values above zero.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Recruit), ResourceType = typeof(DisplayResources))]
        None = 0,

        /// <summary>
        /// NoGroup shows as Veteran because Veteran equals this single bit.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Veteran), ResourceType = typeof(DisplayResources))]
        NoGroup = 1,

        [Display(Name = nameof(DisplayResources.Elite), ResourceType = typeof(DisplayResources))]
        HalfDamage = 2,

        [Display(Name = nameof(DisplayResources.Legendary), ResourceType = typeof(DisplayResources))]
        HalfHealth = 4,

        [Display(Name = nameof(DisplayResources.Veteran), ResourceType = typeof(DisplayResources))]
        Veteran = NoGroup,

        /// <summary>
        /// Elite is NoGroup plus HalfDamage, 1 | 2 = 3, and Legendary adds HalfHealth, 1 | 2 | 4 =
        /// 7; each tier includes the one below it.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Elite), ResourceType = typeof(DisplayResources))]
        Elite = HalfDamage | NoGroup,

        [Display(Name = nameof(DisplayResources.Legendary), ResourceType = typeof(DisplayResources))]
        Legendary = HalfHealth | HalfDamage | NoGroup,

        // Other names the callers use: the tiers by mode, and the single rules by their effect.
        Recruit = None,
        EasyMode = Veteran,
        NormalMode = Elite,
        HardMode = Legendary,
        Easy = HalfDamage,
        MedDiff = HalfDamage,
        TwoInchFramely = HalfHealth,
    }
}
