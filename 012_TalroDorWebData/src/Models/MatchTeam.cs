/*
 * Stores one team's part in a match: its name, color, win flag and team-level totals such as
 * kills, shots, time played and capture counts, along with its players. The totals are stored
 * values and are not summed from MatchPlayers here, while SkillLevelAverage is computed from the
 * loaded players each time it is read. ToTransportModel copies these values and attaches the match
 * and the players whenever they are loaded. It converts both with false, so neither converts back
 * to its teams or team.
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
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class MatchTeam : IModelTransporter<MatchTeamTransportModel>
    {
        #region Properties

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        //Match
        [ForeignKey("Match")]
        public Guid MatchId { get; set; }
        public virtual Match Match { get; set; }

        /// <summary>
        /// The name of the team
        /// </summary>
        [RequiredLocalized]
        public string Name { get; set; }

        //Color
        public TeamColor TeamColorId { get; set; }

        public bool Winner { get; set; }

        //MatchPlayers
        public virtual System.Collections.Generic.ICollection<MatchPlayer> MatchPlayers { get; set; }

        [Display(Name = "Kills", ResourceType = typeof(DisplayResources))]
        public int Kills { get; set; }

        [Display(Name = "Deaths", ResourceType = typeof(DisplayResources))]
        public int Deaths { get; set; }

        [Display(Name = "ShotsHit", ResourceType = typeof(DisplayResources))]
        public int ShotsHit { get; set; }

        [Display(Name = "ShotsFired", ResourceType = typeof(DisplayResources))]
        public int ShotsFired { get; set; }

        [Display(Name = "Headshots", ResourceType = typeof(DisplayResources))]
        public int Headshots { get; set; }

        [Display(Name = "TimesHit", ResourceType = typeof(DisplayResources))]
        public int TimesHit { get; set; }

        [Display(Name = "TimePlayed", ResourceType = typeof(DisplayResources))]
        public Int64 TimePlayed { get; set; }

        [Display(Name = "BellHits", ResourceType = typeof(DisplayResources))]
        public int ShotsHitBell { get; set; }

        [Display(Name = "DominationTakeovers", ResourceType = typeof(DisplayResources))]
        public int ShotsHitDominationTakeovers { get; set; }

        public int ShotsHitWhackAMole { get; set; }

        public int ShotsHitReconCaptures { get; set; }

        public int ShotsHitPlatoonCaptures { get; set; }

        public int ShotsHitHackerTakeovers { get; set; }
        
        public int Score { get; set; }

        /// <summary>
        /// Mean of the players' SkillLevel: levels 2.0, 3.0 and 4.0 give 3.0. A null or empty
        /// player collection gives 0 instead of letting Average throw on an empty sequence.
        /// </summary>
        public double SkillLevelAverage
        {
            get
            {
                if (MatchPlayers != null && MatchPlayers.Any())
                    return MatchPlayers.Average(x => x.SkillLevel);

                return 0;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Identifies the team only by Id, as "MatchTeam - " followed by the Guid.
        /// </summary>
        public override string ToString()
        {
            return string.Format("MatchTeam - {0}", Id);
        }

        /// <summary>
        /// Copies the stored totals and computes SkillLevelAverage once at conversion. Match and
        /// MatchPlayers are each attached only when non-null, and each is converted with false, so
        /// the match carries no teams and each player carries no team, which keeps the graph from
        /// cycling back here.
        /// </summary>
        public MatchTeamTransportModel ToTransportModel(bool transportRelations = true)
        {
            var model= new MatchTeamTransportModel
            {
                Id = Id,
                MatchId = MatchId,
                Name = Name,
                TeamColorId=TeamColorId,
                Winner=Winner,
                Kills = Kills,
                Deaths =Deaths,
                ShotsHit = ShotsHit,
                ShotsFired =ShotsFired,
                Headshots = Headshots,
                TimesHit = TimesHit,
                TimePlayed = TimePlayed,
                ShotsHitBell = ShotsHitBell,
                ShotsHitDominationTakeovers = ShotsHitDominationTakeovers,
                ShotsHitWhackAMole =ShotsHitWhackAMole,
                ShotsHitReconCaptures =ShotsHitReconCaptures,
                ShotsHitPlatoonCaptures =ShotsHitPlatoonCaptures,
                ShotsHitHackerTakeovers=ShotsHitHackerTakeovers,
                Score = Score,
                SkillLevelAverage = SkillLevelAverage

            };

            // Match.ToTransportModel with false leaves MatchTeams null in the result, so the match
            // does not list this team again.
            if(Match!=null) model.Match = Match.ToTransportModel(false);
            if (MatchPlayers != null) model.MatchPlayers = MatchPlayers.Select(player => player.ToTransportModel(false)).ToList();

            return model;

        }
        #endregion Methods
    }
}
