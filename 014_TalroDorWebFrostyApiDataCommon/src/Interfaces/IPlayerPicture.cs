using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// One stored picture per player.
    /// </summary>
    public interface IPlayerPicture
    {
        /// <summary>
        /// FK to the player; Player is its navigation.
        /// </summary>
        int PlayerId { get; set; }

        /// <summary>
        /// Navigation to the owning player record.
        /// </summary>
        IPlayer Player { get; set; }

        /// <summary>
        /// Use to house optimized small JPEG for mobile or desktop sizes, 
        /// courtesiously sent by frontend scalers for low bandwidth consumers.
        /// </summary>
        string Picture { get; set; }

        /// <summary>
        /// Time the Picture was last replaced, usable to decide whether a cached copy is stale.
        /// </summary>
        DateTime LastUpdatedDateTime { get; set; }
    }
}
