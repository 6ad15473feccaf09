using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Values are fixed integers, so renumbering would change what stored or transmitted group
    /// types mean; BattleQuest shows under its own display name.
    /// </summary>
    public enum ArmoryGroupType
    {
        /// <summary>
        /// A group that is normal to use.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Normal), ResourceType = typeof(DisplayResources))]
        Normal = 0,

        /// <summary>
        /// A group that is for accessories to use with kits.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Accessories), ResourceType = typeof(DisplayResources))]
        Accessories = 1,

        /// <summary>
        /// A group that is hidden from the player
        /// </summary>
        [Display(Name = nameof(DisplayResources.Hidden), ResourceType = typeof(DisplayResources))]
        Hidden = 2,

        /// <summary>
        /// A group that is for custom games to use
        /// </summary>
        [Display(Name = nameof(DisplayResources.BattleQuest), ResourceType = typeof(DisplayResources))]
        BattleQuest = 3,

        // Members the other parts use; numbers after those already given.
        Accessory = 4,
        Any = 5,
        Armory = 6,
        Equipment = 7,
        EquipmentAssignment = 8,
        Host = 9,
        Individual = 10,
        Shared = 11,
    }
}
