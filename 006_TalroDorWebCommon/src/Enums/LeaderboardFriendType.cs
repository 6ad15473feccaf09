using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Common.Enums {
    /// <summary>
    /// Enumeration of leaderboard friend types.
    /// </summary>
    public enum LeaderboardFriendType {
        /// <summary>
        /// Display the leaderboard between all other players. 
        /// </summary>
        [Display(Name = "Everyone", ResourceType = typeof(DisplayResources))]
        Everyone,
        /// <summary>
        /// Display the leaderboard only between your friends.
        /// </summary>
        [Display(Name = "Friends", ResourceType = typeof(DisplayResources))]
        Friends,
        /// <summary>
        /// No friend filter given: the server's own default.
        /// </summary>
        [Display(Name = "None", ResourceType = typeof(DisplayResources))]
        None,
    }
}
