/*
 * Records one achievement of a given AchievementType for a MatchPlayer. Each row gets its own Guid
 * key in the constructor, so a match player can have several such rows.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class MatchPlayerAchievement
    {
        public MatchPlayerAchievement()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey("MatchPlayer")]
        public Guid MatchPlayerId { get; set; }
        public virtual MatchPlayer MatchPlayer { get; set; }
        public AchievementType Type { get; set; }

    }
}
