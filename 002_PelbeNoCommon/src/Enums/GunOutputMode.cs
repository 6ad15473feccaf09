namespace PelbeNo.Common.Enums
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies the available output modes for the gun.
    /// </summary>
    /// <remarks>
    /// The <see cref="DisplayAttribute"/> should not be used to display to the user.
    /// </remarks>
    [Flags]
    public enum GunOutputMode : byte
    {
        /// <summary>
        /// Specifies easy mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Easy), ResourceType = typeof(DisplayResources))]
        Easy = 0,

        /// <summary>
        /// Specifies medium mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Medium), ResourceType = typeof(DisplayResources))]
        Medium = 0x01,

        /// <summary>
        /// Specifies hard mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Hard), ResourceType = typeof(DisplayResources))]
        Hard = 0x02,

        /// <summary>
        /// Specifies cyan mode.
        /// </summary>
        Cyan = 0x03,

        /// <summary>
        /// Specifies ranked mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Ranked), ResourceType = typeof(DisplayResources))]
        Ranked = 0xFE,

        /// <summary>
        /// Specifies individual mode.
        /// </summary>
        [Display(Name = nameof(DisplayResources.GunOutputModeIndividual), ResourceType = typeof(DisplayResources))]
        Individual = 0xFF,

        // Members the other parts use; numbers after those already given, except the names
        // that the Hail copy of this enum sends as 0, 1 and 2.
        Computer = 4,
        GRIP_6DOF = 5,
        HALF_TRIGGER_1DOF = 6,
        IR_Quest = 7,
        IR_S1World = 8,
        Logic = 9,
        NECK_6DOF = 10,
        Serial = 11,
        TRIGGER_2DOF = 12,
        NormalFire = 13,
        NormalIr = 14,
        MrfOutput = 15,
        Horn = 16,
        Normal = 17,
        LightsOnly = 18,
        None = 19,
        Unknown = 20,
        HitStopStart = 21,
        HitStopStartEnd = 22,
        MultiHitStopStartEnd = 23,
        ShootingGallery = 24,
        Indoor = Easy,
        Outdoor = Medium,
        Custom = Hard,
    }
}
