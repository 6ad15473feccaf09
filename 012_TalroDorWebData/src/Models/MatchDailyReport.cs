/*
 * Records, for one facility and one report date, how many unranked matches were played and how
 * many players took part, split across three game modes. Each row gets a fresh Guid Id when
 * constructed.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class MatchDailyReport
    {
        public MatchDailyReport()
        {
            Id = Guid.NewGuid();
        }

        [Key, ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }

        public virtual Facility Facility { get; set; }

        public DateTime ReportDate { get; set; }

        /// <summary>
        /// Counts come in matches/players pairs, one pair for each game mode.
        /// </summary>
        public int TacticalUnrankedMatches { get; set; }
        public int TacticalUnrankedPlayers { get; set; }
        public int DraveZoUnrankedMatches { get; set; }
        public int DraveZoUnrankedPlayers { get; set; }
        public int TargetUnrankedMatches { get; set; }
        public int TargetUnrankedPlayers { get; set; }
    }
}
