/*
 * Stores one match played in a facility session, with its timing in ticks, its rules and its
 * teams, and turns it into a MatchTransportModel. The conversion calls each team's conversion with
 * false, and those calls in turn convert the match back without its teams, which keeps the nested
 * conversion from looping.
 */
using TalroDor.Web.Common.Attributes;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class Match : IModelTransporter<MatchTransportModel>
    {
        #region Properties

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("FacilitySession")]
        public Guid FacilitySessionId { get; set; }
        public virtual FacilitySession FacilitySession { get; set; }

        public DateTime StartDateTime { get; set; }
        public DateTime SessionDate { get; set; }

        public Int64 MaxDuration { get; set; }
        public Int64 ActualDuration { get; set; }

        public bool FriendlyFire { get; set; }

        [RequiredLocalized]
        public string Name { get; set; }

        public MatchType Type { get; set; }

        //MatchTeams
        public virtual System.Collections.Generic.ICollection<MatchTeam> MatchTeams { get; set; }

        public bool HasAggregatedMatchData { get; set; }

        public GameModeType GameModeType { get; set; }

        /// <summary>
        /// Both durations are read as ticks: with MaxDuration 6,000,000,000 (600 s) and
        /// ActualDuration 4,500,000,000 (450 s) the result is 150 seconds, and once ActualDuration
        /// exceeds MaxDuration it is 0.
        /// </summary>
        public double TotalRemainingSeconds
        {
            get { return ActualDuration <= MaxDuration ? TimeSpan.FromTicks(MaxDuration - ActualDuration).TotalSeconds : 0; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// With transportMatchTeams false, or with no loaded teams, MatchTeams in the model is
        /// null. TimeZoneInfo comes from the session's facility field's facility when
        /// FacilitySession is loaded, and is null when it is not.
        /// </summary>
        public MatchTransportModel ToTransportModel(bool transportMatchTeams = true)
        {
            var model = new MatchTransportModel
            {
                Id = Id,
                FacilitySessionId = FacilitySessionId,
                StartDateTime = StartDateTime,
                SessionDate = SessionDate,
                MaxDuration = MaxDuration,
                ActualDuration = ActualDuration,
                FriendlyFire = FriendlyFire,
                Name = Name,
                Type = Type,

                MatchTeams = !transportMatchTeams ? null : MatchTeams?.Select(mt => mt.ToTransportModel(false)).ToList(),

                HasAggregatedMatchData=HasAggregatedMatchData,
                GameModeType=GameModeType,
                TotalRemainingSeconds=TotalRemainingSeconds,
                TimeZoneInfo=FacilitySession?.FacilityField.Facility.TimeZoneInfo
            };

            return model;
        }

        #endregion Methods
    }
}
