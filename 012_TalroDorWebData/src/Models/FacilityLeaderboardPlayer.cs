using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// A player picked for a facility leaderboard, with a composite key (FacilityLeaderboardId,
    /// PlayerId).
    /// </summary>
    public class FacilityLeaderboardPlayer
    {
        [Key]
        [Column(Order = 1)]
        [ForeignKey("FacilityLeaderboard")]
        public Guid FacilityLeaderboardId { get; set; }
        public virtual FacilityLeaderboard FacilityLeaderboard { get; set; }

        [Key]
        [Column(Order = 2)]
        [ForeignKey("Player")]
        public int PlayerId { get; set; }
        public virtual Player Player { get; set; }
    }
}
