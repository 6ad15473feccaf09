using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// A session type whose sessions a facility leaderboard counts, with a composite key
    /// (FacilityLeaderboardId, FacilitySessionTypeId).
    /// </summary>
    public class FacilityLeaderboardSessionType
    {
        [Key]
        [Column(Order = 1)]
        [ForeignKey("FacilityLeaderboard")]
        public Guid FacilityLeaderboardId { get; set; }
        public virtual FacilityLeaderboard FacilityLeaderboard { get; set; }

        [Key]
        [Column(Order = 2)]
        [ForeignKey("FacilitySessionType")]
        public Guid FacilitySessionTypeId { get; set; }
        public virtual FacilitySessionType FacilitySessionType { get; set; }
    }
}
