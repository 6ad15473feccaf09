namespace PelbeNo.Common.Enums
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies the available spin lanes for laser tag.
    /// </summary>
    public enum LaserLaneType : byte
    {
        /// <summary>
        /// Specifies lane one.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Lane1), ResourceType = typeof(DisplayResources))]
        Lane1 = 0,

        /// <summary>
        /// Specifies lane two.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Lane2), ResourceType = typeof(DisplayResources))]
        Lane2,

        /// <summary>
        /// Specifies lane three.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Lane3), ResourceType = typeof(DisplayResources))]
        Lane3,

        /// <summary>
        /// Specifies lane four.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Lane4), ResourceType = typeof(DisplayResources))]
        Lane4,

        // Members the other parts use; numbers after those already given.
        Discover = 4,
        LaneFour = Lane4,
        LaneThree = Lane3,
        LaneTwo = Lane2,
    }
}
