/*
 * Holds one player's statistics for one match: kills, deaths, streaks, heart rate, and hit counts
 * split by target area, both for shots the player landed and for hits the player took. Totals such
 * as ShotsHit, TimesHit, Accuracy and SniperRating are computed from the stored counts on every
 * read, so only the per-area fields need to be kept current. Typed views filter the MatchEvents
 * collection by event class. ToTransportModel builds the transport model from these values and,
 * when asked, attaches the player's team, its match and all its players. It passes false on the
 * nested calls so the graph stops one level down.
 */
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class MatchPlayer : IModelTransporter<MatchPlayerTransportModel>
    {
        #region Properties

        /// <summary>
        /// Percentage of fired shots that hit, built from the summed ShotsHit: 12 hits out of 40
        /// fired gives 30. It is 0 when either count is zero or negative, which also avoids
        /// dividing by zero. Since ShotsHit includes the capture and takeover counts, the code
        /// applies no upper limit of 100.
        /// </summary>
        public double Accuracy
        {
            get
            {
                if (ShotsFired <= 0 || ShotsHit <= 0) return 0;

                return ((double)ShotsHit / (double)ShotsFired) * 100;
            }
        }

        public Int16? AverageHeartRate { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [Display(Name = "Kills", ResourceType = typeof(DisplayResources))]
        public Int32 Kills { get; set; }

        public Int32 KillsFromChallengerVsChallenger { get; set; }

        [Display(Name = "Deaths", ResourceType = typeof(DisplayResources))]
        public Int32 Deaths { get; set; }

        public Int32 DeathsFromChallengerVsChallenger { get; set; }

        [Display(Name = "LargestKillStreak", ResourceType = typeof(DisplayResources))]
        public Int32 LargestKillStreak { get; set; }

        public Int32 LargestKillStreakBeforeHit { get; set; }

        /// <summary>
        /// Each of these views runs OfType over MatchEvents again on every enumeration, so it
        /// reflects the collection's current contents, and each is left out of JSON serialization.
        /// MatchEvents starts as an empty list, so on a new instance the views yield nothing
        /// instead of failing.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<MatchEventHitEquipment> MatchEventHitEquipments
        {
            get { return MatchEvents.OfType<MatchEventHitEquipment>(); }
        }

        [JsonIgnore]
        public IEnumerable<MatchEventHit> MatchEventHits
        {
            get { return MatchEvents.OfType<MatchEventHit>(); }
        }
       

        [JsonIgnore]
        public IEnumerable<MatchEventRespawn> MatchEventRespawns
        {
            get
            {
                return MatchEvents.OfType<MatchEventRespawn>();
            }
        }

        //MatchEvents
        public virtual System.Collections.Generic.ICollection<MatchEvent> MatchEvents { get; set; } = new List<MatchEvent>();

        //MatchPlayerDevices

        public virtual System.Collections.Generic.ICollection<MatchPlayerDevice> MatchPlayerDevices { get; set; }

        /// <summary>
        /// ToTransportModel with its default argument reads MatchTeam, MatchTeam.Match and
        /// MatchTeam.MatchPlayers, so these must be loaded for that call.
        /// </summary>
        public virtual MatchTeam MatchTeam { get; set; }

        //MatchTeam
        [ForeignKey("MatchTeam")]
        public Guid MatchTeamId { get; set; }

        public Int16? MaximumHeartRate { get; set; }

        public Int16? MinimumHeartRate { get; set; }

        //Players
        public virtual Player Player { get; set; }

        [ForeignKey("Player")]
        public int PlayerId { get; set; }

        public int Respawns { get; set; }

        public Int16 RespawnTime { get; set; }

        public RoleType RoleType { get; set; }

        public Int32 Score { get; set; }

        public Int32 ScoreFromBonus { get; set; }

        [Display(Name = "ShotsFired", ResourceType = typeof(DisplayResources))]
        public Int32 ShotsFired { get; set; }

        /// <summary>
        /// Sums sixteen stored counts: the headshot and six front and back areas, chest and gun,
        /// plus the bell, domination, whack-a-mole, rush, recon, platoon and hacker counts. For
        /// example, 3 headshots, 5 chest hits and 2 bell hits with the rest zero give 10.
        /// </summary>
        public Int32 ShotsHit
        {
            get
            {
                return ShotsHitHeadshot +
                ShotsHitFrontTopLeft + ShotsHitFrontTopRight +
                ShotsHitFrontBottomLeft + ShotsHitFrontBottomRight +
                ShotsHitBackLeft + ShotsHitBackRight +
                ShotsHitBell + ShotsHitDominationTakeovers +
                ShotsHitWhackAMole + ShotsHitRushCaptures +
                ShotsHitReconCaptures + ShotsHitPlatoonCaptures +
                ShotsHitHackerTakeovers + ShotsHitChest + ShotsHitGun;
            }
        }

        public int ShotsHitBackLeft { get; set; }

        public int ShotsHitBackRight { get; set; }

        [Display(Name = "BellHits", ResourceType = typeof(DisplayResources))]
        public int ShotsHitBell { get; set; }

        public int ShotsHitChest { get; set; }

        [Display(Name = "DominationTakeovers", ResourceType = typeof(DisplayResources))]
        public int ShotsHitDominationTakeovers { get; set; }

        public int ShotsHitFrontBottomLeft { get; set; }

        public int ShotsHitFrontBottomRight { get; set; }

        public int ShotsHitFrontTopLeft { get; set; }

        public int ShotsHitFrontTopRight { get; set; }

        public int ShotsHitGun { get; set; }

        [Display(Name = "Headshots", ResourceType = typeof(DisplayResources))]
        public int ShotsHitHeadshot { get; set; }

        public int ShotsHitReconCaptures { get; set; }

        public int ShotsHitWhackAMole { get; set; }

        public int ShotsHitPlatoonCaptures { get; set; }

        public int ShotsHitRushCaptures { get; set; }
        
        public int ShotsHitHackerTakeovers { get; set; }

        public double SkillLevel { get; set; }

        /// <summary>
        /// Accuracy multiplied by Kills: 30 percent accuracy with 5 kills gives 150, and the result
        /// is 0 whenever Accuracy is 0.
        /// </summary>
        public double SniperRating
        {
            get { return this.Accuracy * Kills; }
        }

        public Int16 StartingHealth { get; set; }

        [Display(Name = "TimePlayed", ResourceType = typeof(DisplayResources))]
        public Int64 TimePlayed { get; set; }

        /// <summary>
        /// Sums ten counts of hits this player took: headshot, the six front and back areas,
        /// operator, gun and chest. Unlike ShotsHit, it has no capture or takeover terms.
        /// </summary>
        public int TimesHit
        {
            get
            {
                return TimesHitHeadshot +
                TimesHitFrontTopLeft + TimesHitFrontTopRight +
                TimesHitFrontBottomLeft + TimesHitFrontBottomRight +
                TimesHitBackLeft + TimesHitBackRight +
                TimesHitOperator + TimesHitGun + TimesHitChest;
            }
        }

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

        [Display(Name = "TopPlayerFinish", ResourceType = typeof(DisplayResources))]
        public bool TopPlayerFinish { get; set; }

        public bool Winner { get; set; }

        #endregion Properties

        #region Constructors

        public MatchPlayer()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Keeps the highest streak seen: with a stored 4, passing 3 leaves 4 and passing 7 stores
        /// 7, so calls can arrive in any order.
        /// </summary>
        public void UpdateLargestKillStreak(int largestKillStreak)
        {
            if (largestKillStreak > LargestKillStreak)
                LargestKillStreak = largestKillStreak;
        }

        /// <summary>
        /// Same rule for the streak before being hit: only a larger value replaces the stored one.
        /// </summary>
        public void UpdateLargestKillStreakBeforeHit(int largestKillStreakBeforeHit)
        {
            if (largestKillStreakBeforeHit > LargestKillStreakBeforeHit)
                LargestKillStreakBeforeHit = largestKillStreakBeforeHit;
        }

        /// <summary>
        /// Applies both maximum checks in one call, and each value is compared on its own.
        /// </summary>
        public void UpdateStreaks(int largestKillStreak, int largestKillStreakBeforeHit)
        {
            UpdateLargestKillStreak(largestKillStreak);
            UpdateLargestKillStreakBeforeHit(largestKillStreakBeforeHit);
        }

        /// <summary>
        /// Converts events and devices first, with false so they do not convert back to this
        /// player, then copies every stored and computed value. MatchPlayerDevices must be non-null
        /// here, since unlike MatchEvents it has no initial value. With transportMatchTeam false,
        /// as sibling conversions pass, the result carries no team.
        /// </summary>
        public MatchPlayerTransportModel ToTransportModel(bool transportMatchTeam = true)
        {
            var matchEvents = this.MatchEvents.Select(x => x.ToTransportModel(false)).ToArray();
            var matchPlayerDevices = this.MatchPlayerDevices.Select(x => x.ToTransportModel(false)).ToArray();

            var transportModel = new MatchPlayerTransportModel
            {
                Accuracy = Accuracy,
                AverageHeartRate = AverageHeartRate,
                Id = Id,
                Kills = Kills,
                KillsFromChallengerVsChallenger = KillsFromChallengerVsChallenger,
                Deaths = Deaths,
                DeathsFromChallengerVsChallenger = DeathsFromChallengerVsChallenger,
                LargestKillStreak = LargestKillStreak,
                LargestKillStreakBeforeHit = LargestKillStreakBeforeHit,
                MatchPlayerDevices = matchPlayerDevices,
                MatchEvents = matchEvents,
                MatchTeamId = MatchTeamId,
                MaximumHeartRate = MaximumHeartRate,
                MinimumHeartRate = MinimumHeartRate,
                PlayerId = PlayerId,
                Respawns = Respawns,
                RespawnTime = RespawnTime,
                RoleType = RoleType,
                Score = Score,
                ScoreFromBonus = ScoreFromBonus,
                ShotsFired = ShotsFired,
                ShotsHit = ShotsHit,
                ShotsHitBackLeft = ShotsHitBackLeft,
                ShotsHitBackRight = ShotsHitBackRight,
                ShotsHitBell = ShotsHitBell,
                ShotsHitChest = ShotsHitChest,
                ShotsHitDominationTakeovers = ShotsHitDominationTakeovers,
                ShotsHitFrontBottomLeft = ShotsHitFrontBottomLeft,
                ShotsHitFrontBottomRight = ShotsHitFrontBottomRight,
                ShotsHitFrontTopLeft = ShotsHitFrontTopLeft,
                ShotsHitFrontTopRight = ShotsHitFrontTopRight,
                ShotsHitGun = ShotsHitGun,
                ShotsHitHeadshot = ShotsHitHeadshot,
                ShotsHitReconCaptures=ShotsHitReconCaptures,
                ShotsHitWhackAMole=ShotsHitWhackAMole,
                ShotsHitPlatoonCaptures=ShotsHitPlatoonCaptures,
                ShotsHitRushCaptures=ShotsHitRushCaptures,
                ShotsHitHackerTakeovers=ShotsHitHackerTakeovers,
                SkillLevel = SkillLevel,
                SniperRating = SniperRating,
                StartingHealth = StartingHealth,
                TimePlayed = TimePlayed,
                TimesHit = TimesHit,
                TimesHitBackLeft = TimesHitBackLeft,
                TimesHitBackRight = TimesHitBackRight,
                TimesHitChest = TimesHitChest,
                TimesHitFrontBottomLeft = TimesHitFrontBottomLeft,
                TimesHitFrontBottomRight = TimesHitFrontBottomRight,
                TimesHitFrontTopLeft = TimesHitFrontTopLeft,
                TimesHitFrontTopRight = TimesHitFrontTopRight,
                TimesHitGun = TimesHitGun,
                TimesHitHeadshot = TimesHitHeadshot,
                TimesHitOperator = TimesHitOperator,
                DifficultyFlag = DifficultyFlag,
                IsMember = IsMember,
                TopPlayerFinish = TopPlayerFinish,
                Winner = Winner,
            }; 

            // The events were converted without their player, so each one is pointed back at this
            // transport model here. This runs before the early return, so both paths get the back
            // link.
            Array.ForEach(matchEvents, x => x.MatchPlayer = transportModel);
            if (!transportMatchTeam) return transportModel;

            // MatchTeam.ToTransportModel already sets a match converted without teams and a player
            // list. The next two lines replace them with the full match, including its teams, and
            // with an array of the team's players, each converted with false. This player appears
            // in that array as a separate transport object.
            transportModel.MatchTeam = MatchTeam.ToTransportModel();
            transportModel.MatchTeam.Match = this.MatchTeam.Match.ToTransportModel();
            transportModel.MatchTeam.MatchPlayers = this.MatchTeam.MatchPlayers.Select(p => p.ToTransportModel(false)).ToArray();

            return transportModel;
        }

        #endregion Methods
    }
}
