/*
 * Team-level totals for one match: name, color, winner flag, kills, deaths, shots, headshots,
 * times hit, time played, objective counters and score.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IMatchTeam
    {
        Guid Id { get; set; }

        Guid MatchId { get; set; }

        string Name { get; set; }

        TeamColor TeamColorId { get; set; }

        bool Winner { get; set; }

        int Kills { get; set; }

        int Deaths { get; set; }

        int ShotsHit { get; set; }

        int ShotsFired { get; set; }
        
        int Headshots { get; set; }

        int TimesHit { get; set; }

        long TimePlayed { get; set; }

        int ShotsHitBell { get; set; }

        int ShotsHitDominationTakeovers { get; set; }

        int ShotsHitWhackAMole { get; set; }

        int ShotsHitReconCaptures { get; set; }

        int ShotsHitPlatoonCaptures { get; set; }

        int ShotsHitHackerTakeovers { get; set; }

        int Score { get; set; }

        /// <summary>
        /// Get-only average, unlike the settable totals above; IMatchPlayer.SkillLevel holds the
        /// per-player value.
        /// </summary>
        double SkillLevelAverage { get; }
    }
}
