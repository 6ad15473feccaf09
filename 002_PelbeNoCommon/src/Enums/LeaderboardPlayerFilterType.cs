namespace PelbeNo.Common.Enums
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies the method for processing username prefix filters.
    /// </summary>
    public enum LeaderboardPlayerFilterType
    {
        /// <summary>
        /// Specifies to include matching player names.
        /// </summary>
        [Display(Name = nameof(DisplayResources.IncludePlayers), ResourceType = typeof(DisplayResources))]
        IncludePlayers = 0,

        /// <summary>
        /// Specifies to exclude matching player names.
        /// </summary>
        [Display(Name = nameof(DisplayResources.ExcludePlayers), ResourceType = typeof(DisplayResources))]
        ExcludePlayers = 1,
    }
}
