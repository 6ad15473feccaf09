/*
 * A named group within an unranked session, with a team color, a slot count, a single-player flag
 * and its own players. The constructor gives it a new Guid and an empty player list, so players
 * can be added before it is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class UnrankedSessionGroup
    {
        public UnrankedSessionGroup()
        {
            Id = Guid.NewGuid();
            UnrankedSessionGroupPlayers = new List<UnrankedSessionGroupPlayer>();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("UnrankedSession")]
        public Guid UnrankedSessionId { get; set; }

        public virtual UnrankedSession UnrankedSession { get; set; }
        

        [Required]
        public string Name { get; set; }

        public TeamColor TeamColor { get; set; }

        /// <summary>
        /// SlotCount is a plain stored number; nothing here checks it against the number of players
        /// in the group.
        /// </summary>
        public int SlotCount { get; set; }

        public DateTime CreatedDateTime { get; set; }

        public DateTime UpdatedDateTime { get; set; }

        public bool IsDeleted { get; set; }
        public string Notes { get; set; }
        public bool IsSinglePlayer { get; set; }

        public virtual ICollection<UnrankedSessionGroupPlayer> UnrankedSessionGroupPlayers { get; set; }
    }
}
