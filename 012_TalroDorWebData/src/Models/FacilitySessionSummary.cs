/*
 * Aggregated statistics for one facility session: play time, match count, the largest team and
 * player counts, first and last match times, and per-player and per-matchup child rows. The
 * constructor sets the child collections to empty lists so rows can be added before saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;
using TalroDor.Common.Interfaces;

namespace TalroDor.Web.Data.Models
{
    public class FacilitySessionSummary
    {
        public FacilitySessionSummary()
        {
            Id = Guid.NewGuid();
            // Uses DateTime.Now, which is local server time and not UTC.
            LastUpdateDateTime = DateTime.Now;
            // Starts at DateTime.MaxValue so that any real match start is earlier and can replace
            // it. A summary with no matches keeps MaxValue.
            FirstMatchStartDateTime = DateTime.MaxValue;
            FacilitySessionSummaryPlayers = new List<FacilitySessionSummaryPlayer>();
            FacilitySessionSummaryPlayerMatchups = new List<FacilitySessionSummaryPlayerMatchup>();
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey("FacilitySession")]
        public Guid FacilitySessionId { get; set; }
        public virtual FacilitySession FacilitySession{ get; set; }

        [ForeignKey("FacilitySessionType")]
        public Guid? FacilitySessionTypeId { get; set; }
        public FacilitySessionType FacilitySessionType { get; set; }

        public virtual ICollection<FacilitySessionSummaryPlayerMatchup> FacilitySessionSummaryPlayerMatchups { get; set; }
        public virtual ICollection<FacilitySessionSummaryPlayer> FacilitySessionSummaryPlayers { get; set; }

        public DateTime FacilitySessionDate { get; set; }
        public DateTime LastUpdateDateTime { get; set; }

        [Display(Name = "TimePlayed", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public long TimePlayedTickCount { get; set; }
        /// <summary>
        /// Converts the stored ticks, where one tick is 100 nanoseconds: 36,000,000,000 ticks give
        /// one hour.
        /// </summary>
        public TimeSpan TimePlayed { get { return TimeSpan.FromTicks(TimePlayedTickCount); } }

        public int WinLossDeltaMode { get; set; }

        public int MaxTeamCount { get; set; }
        public int MaxPlayerCount { get; set; }

        public int MatchCount { get; set; }

        public DateTime FirstMatchStartDateTime { get; set; }
        public double FirstMatchSkillLevelAverageDelta { get; set; }
        public DateTime LastMatchEndDateTime { get; set; }

        public SessionMode SessionMode { get; set; }
    }
}
