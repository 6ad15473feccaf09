/*
 * Holds one team within a match: its parent match, name, colour, win flag and player records, plus
 * team totals for kills, shots, hits, objective targets, score and average skill. Players reach
 * the match, and its game mode, through the Match property here.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.TransferModels
{
    public class MatchTeamTransportModel
    {
        public Guid Id { get; set; }
        public Guid MatchId { get; set; }
        public MatchTransportModel Match { get; set; }
        public string Name { get; set; }
        public TeamColor TeamColorId { get; set; }
        /// <summary>
        /// Kept separately from each player's Winner flag; no code here keeps the two in step.
        /// </summary>
        public bool Winner { get; set; }
        /// <summary>
        /// Points from a team down to its players, while MatchPlayerTransportModel.MatchTeam points
        /// back up, so both sides must be loaded to go either way.
        /// </summary>
        public virtual ICollection<MatchPlayerTransportModel> MatchPlayers { get; set; }
        public int Kills { get; set; }
        public int Deaths { get; set; }
        public int ShotsHit { get; set; }
        public int ShotsFired { get; set; }
        public int Headshots { get; set; }
        public int TimesHit { get; set; }
        public long TimePlayed { get; set; }
        public int ShotsHitBell { get; set; }
        public int ShotsHitDominationTakeovers { get; set; }
        public int ShotsHitWhackAMole { get; set; }
        public int ShotsHitReconCaptures { get; set; }
        public int ShotsHitPlatoonCaptures { get; set; }
        public int ShotsHitHackerTakeovers { get; set; }
        public int Score { get; set; }
        public double SkillLevelAverage { get; set; }
    }
}
