/*
 * Holds per-player combat and match totals, split by device type and session mode. The three-part
 * composite key allows one row for each combination of player, device type and session mode. The
 * counters carry localized display names for UI labels.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class PlayerDeviceRanking
    {
        /// <summary>
        /// First column of the composite key, also the foreign key to Player.
        /// </summary>
        [Key, Column(Order = 0)]
        [ForeignKey("Player")]
        public int PlayerId { get; set; }
        public virtual Player Player { get; set; }

        [Key, Column(Order = 1)]
        public DeviceType DeviceType { get; set; }

        [Key, Column(Order = 2)]
        public SessionMode SessionMode { get; set; }

        [Display(Name = "Kills", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public int Kills { get; set; }

        /// <summary>
        /// Has no display name, unlike the other counters, so UI labels built from the attributes
        /// will not localize it.
        /// </summary>
        public int TimesKilledBy { get; set; }

        [Display(Name = "ShotsHit", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public int ShotsHit { get; set; }

        [Display(Name = "Headshots", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public int ShotsHitHeadshot { get; set; }

        [Display(Name = "ShotsFired", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public int ShotsFired { get; set; }

        [Display(Name = "TimesHit", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public int TimesHitBy { get; set; }

        [Display(Name = "Wins", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public int Wins { get; set; }

        [Display(Name = "Losses", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public int Losses { get; set; }

        /// <summary>
        /// Stored as a long, unlike the int counters beside it.
        /// </summary>
        [Display(Name = "TimePlayed", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public long TimePlayed { get; set; }

        [Display(Name = "LongestWinStreak", ResourceType = typeof(PelbeNo.Common.Languages.DisplayResources))]
        public int LongestWinStreak { get; set; }
    }
}
