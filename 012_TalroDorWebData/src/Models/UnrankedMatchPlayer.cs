/*
 * Describes one player's result in an unranked match and ties it to a team. It holds device
 * details, kills, deaths, largest kill streak, shots fired and hit, score, role, group and whether
 * the player finished top. KillDeathRatio derives a rounded ratio from kills and deaths. Random
 * builds a player with random stats and a random team colour for tests.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class UnrankedMatchPlayer
    {
        #region Data Class Properties
        /// <summary>
        /// No constructor assigns this key, so it stays Guid.Empty unless set, as Random does.
        /// </summary>
        [Key]
        [ScaffoldColumn(false)]
        public Guid Id
        {
            get;
            set;
        }

        public string HostDeviceAddress
        {
            get;
            set;
        }

        public DeviceType HostDeviceType
        {
            get;
            set;
        }

        [Display(Name = "Kills", ResourceType = typeof(DisplayResources))]
        public int Kills
        {
            get;
            set;
        }

        [Display(Name = "Deaths", ResourceType = typeof(DisplayResources))]
        public int Deaths
        {
            get;
            set;
        }

        [Display(Name = "LargestKillStreak", ResourceType = typeof(DisplayResources))]
        public int LargestKillStreak
        {
            get;
            set;
        }
        #endregion

        #region Data Class Relationship Properties

        public virtual UnrankedMatchTeam UnrankedMatchTeam
        {
            get;
            set;
        }

        [ForeignKey("UnrankedMatchTeam")]
        public Guid UnrankedMatchTeamId
        {
            get;
            set;
        }

        #endregion

        public string Username
        {
            get;
            set;
        }

        public string GroupName
        {
            get;
            set;
        }

        public RoleType RoleType
        {
            get;
            set;
        }

        public int Score
        {
            get;
            set;
        }

        [Display(Name = "ShotsFired", ResourceType = typeof(DisplayResources))]
        public int ShotsFired
        {
            get;
            set;
        }

        public int ShotsHit
        {
            get;
            set;
        }

        public short StartingHealth
        {
            get;
            set;
        }

        [Display(Name = "TopPlayerFinish", ResourceType = typeof(DisplayResources))]
        public bool TopPlayerFinish
        {
            get;
            set;
        }

        /// <summary>
        /// The divisor is at least 1, so zero deaths cannot divide by zero. 7 kills and 0 deaths
        /// give 7, and 7 kills and 3 deaths give 2.33.
        /// </summary>
        public double KillDeathRatio()
        {
            return Math.Round((double)Kills / Math.Max(1, Deaths), 2);
        }
        #region Test Helpers
        /// <summary>
        /// One generator is shared by all calls, so calls made in quick succession draw from a
        /// single sequence.
        /// </summary>
        static Random r = new System.Random();

        /// <summary>
        /// Next excludes its upper bound, so deaths are 2 to 19, kills and streak 1 to 19, score
        /// 100 to 499, and shots fired and hit each 1 to 499, drawn independently. The team colour
        /// is cast from 1 to 6. Name, role and team id are left unset.
        /// </summary>
        public static UnrankedMatchPlayer Random()
        {
            return new UnrankedMatchPlayer { Id = Guid.NewGuid(), Username = "Test", Deaths = r.Next(2, 20), Kills = r.Next(1, 20), Score = r.Next(100, 500), LargestKillStreak = r.Next(1, 20), ShotsFired = r.Next(1, 500), ShotsHit = r.Next(1, 500), UnrankedMatchTeam = new UnrankedMatchTeam { TeamColorId = (TeamColor)(short)r.Next(1, 7) } };
        }
        #endregion
    }
}
