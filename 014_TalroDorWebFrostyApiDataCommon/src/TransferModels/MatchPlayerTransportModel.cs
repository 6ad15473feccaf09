/*
 * Holds one player's statistics for a single match, linked upward to a team and through it to the
 * match and game mode. The achievement checks read RoleType, Winner, TopPlayerFinish,
 * LargestKillStreak and Accuracy from here, and AlamoVeteran reaches the mode through
 * MatchTeam.Match. Match events are kept in one collection of base-typed events, and three
 * computed properties expose the hit-equipment, hit and respawn subsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.TransferModels
{
    public class MatchPlayerTransportModel
    {
        /// <summary>
        /// Needs to be loaded for any check that reads the match mode through MatchTeam.Match, as
        /// AlamoVeteran does.
        /// </summary>
        public MatchTeamTransportModel MatchTeam { get; set; }
        /// <summary>
        /// Backs all three typed views below; a null collection makes each view throw
        /// ArgumentNullException when read, because OfType rejects a null source.
        /// </summary>
        public virtual ICollection<MatchEventTransportModel> MatchEvents { get; set; }

        /// <summary>
        /// The filter runs again on every enumeration, and its results reflect later changes to
        /// MatchEvents.
        /// </summary>
        public IEnumerable<MatchEventHitEquipmentTransportModel> MatchEventHitEquipments =>
            MatchEvents.OfType<MatchEventHitEquipmentTransportModel>();

        /// <summary>
        /// Hit-equipment events derive directly from the base event type rather than from this one,
        /// so they never appear in this view.
        /// </summary>
        public IEnumerable<MatchEventHitTransportModel> MatchEventHits =>
            MatchEvents.OfType<MatchEventHitTransportModel>();

        /// <summary>
        /// Events of the plain base type appear in none of the three views.
        /// </summary>
        public IEnumerable<MatchEventRespawnTransportModel> MatchEventRespawns =>
            MatchEvents.OfType<MatchEventRespawnTransportModel>();
        
        public virtual ICollection<MatchPlayerDeviceTransportModel> MatchPlayerDevices { get; set; }
        /// <summary>
        /// AlamoDavyCrockett compares this value with 75.
        /// </summary>
        public double Accuracy { get; set; }
        /// <summary>
        /// Heart-rate readings are nullable, so null marks a match with no reading.
        /// </summary>
        public short? AverageHeartRate { get; set; }
        public Guid Id { get; set; }
        public int Kills { get; set; }
        public int KillsFromChallengerVsChallenger { get; set; }
        public int Deaths { get; set; }
        public int DeathsFromChallengerVsChallenger { get; set; }
        public int LargestKillStreak { get; set; }
        public int LargestKillStreakBeforeHit { get; set; }
        public Guid MatchTeamId { get; set; }
        public short? MaximumHeartRate { get; set; }
        public short? MinimumHeartRate { get; set; }
        public int PlayerId { get; set; }
        public int Respawns { get; set; }
        public short RespawnTime { get; set; }
        /// <summary>
        /// Picks which Alamo achievements apply; for example, AlamoSamHouston needs Solo and
        /// AlamoSantaAnna needs ChallengerPlayer.
        /// </summary>
        public RoleType RoleType { get; set; }
        public int Score { get; set; }
        public int ScoreFromBonus { get; set; }
        public int ShotsFired { get; set; }
        public int ShotsHit { get; set; }
        public int ShotsHitBackLeft { get; set; }
        public int ShotsHitBackRight { get; set; }
        public int ShotsHitBell { get; set; }
        public int ShotsHitChest { get; set; }
        public int ShotsHitDominationTakeovers { get; set; }
        public int ShotsHitFrontBottomLeft { get; set; }
        public int ShotsHitFrontBottomRight { get; set; }
        public int ShotsHitFrontTopLeft { get; set; }
        public int ShotsHitFrontTopRight { get; set; }
        public int ShotsHitGun { get; set; }
        public int ShotsHitHeadshot { get; set; }
        public int ShotsHitReconCaptures { get; set; }
        public int ShotsHitWhackAMole { get; set; }
        public int ShotsHitPlatoonCaptures { get; set; }
        public int ShotsHitRushCaptures { get; set; }
        public int ShotsHitHackerTakeovers { get; set; }
        public double SkillLevel { get; set; }
        public double SniperRating { get; set; }
        public short StartingHealth { get; set; }
        public long TimePlayed { get; set; }
        public int TimesHit { get; set; }
        public int TimesHitBackLeft { get; set; }
        public int TimesHitBackRight { get; set; }
        public int TimesHitChest { get; set; }
        public int TimesHitFrontBottomLeft { get; set; }
        public int TimesHitFrontBottomRight { get; set; }
        public int TimesHitFrontTopLeft { get; set; }
        public int TimesHitFrontTopRight { get; set; }
        public int TimesHitGun { get; set; }
        public int TimesHitHeadshot { get; set; }
        public int TimesHitOperator { get; set; }
        public DifficultyFlag DifficultyFlag { get; set; }
        public bool IsMember { get; set; }
        public bool TopPlayerFinish { get; set; }
        /// <summary>
        /// This per-player flag, not MatchTeamTransportModel.Winner, is what the achievement checks
        /// and AlamoVeteran's win count read.
        /// </summary>
        public bool Winner { get; set; }
    }
}
