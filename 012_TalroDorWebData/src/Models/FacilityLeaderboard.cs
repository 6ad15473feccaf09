/*
 * Configures a leaderboard for one facility: its name, paging, width, what data it ranks, over
 * what period, which fields it shows and sorts by, and which players and session types it covers.
 */
using TalroDor.Web.Common.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class FacilityLeaderboard
    {
        public FacilityLeaderboard()
        {
            // The key is generated here, so a new leaderboard already has an Id before it is
            // saved.
            Id = Guid.NewGuid();
        }

        [Key]
        public Guid Id { get; set; }

        #region Navigation Properties

        [ForeignKey(nameof(Facility))]
        public Guid FacilityId { get; set; }
        public virtual Facility Facility { get; set; }

        #endregion

        #region Display Properties

        /// <summary>
        /// The name uses the localized required attribute, so a missing name fails validation with
        /// a localized message.
        /// </summary>
        [RequiredLocalized]
        public string Name { get; set; }

        public bool HighlightTopPerformersPerField { get; set; }

        public bool MultiplePagesEnabled { get; set; }

        /// <summary>
        /// Number of entries shown per page.
        /// </summary>
        public int PageSize { get; set; }

        public string MaxWidth { get; set; }

        public LeaderboardDataType DataType { get; set; }

        public LeaderboardDurationType DurationType { get; set; }

        /// <summary>
        /// The two duration parameters are stored as free strings next to DurationType.
        /// </summary>
        public string DurationParameter1 { get; set; }

        public string DurationParameter2 { get; set; }

        /// <summary>
        /// A flags value, so several fields can be shown at once.
        /// </summary>
        public LeaderboardFieldFlags VisibleFields { get; set; }

        /// <summary>
        /// The sort fields use the same flags type as VisibleFields.
        /// </summary>
        public LeaderboardFieldFlags PrimarySortField { get; set; }

        public LeaderboardFieldFlags SecondarySortField { get; set; }

        public LeaderboardPlayerFilterType PlayerFilterType { get; set; }

        /// <summary>
        /// Player and session-type link rows work with PlayerFilterType to choose who appears on
        /// the board.
        /// </summary>
        public virtual ICollection<FacilityLeaderboardPlayer> FacilityLeaderboardPlayers { get; set; }

        public virtual ICollection<FacilityLeaderboardSessionType> FacilityLeaderboardSessionTypes { get; set; }

        #endregion
    }
}
