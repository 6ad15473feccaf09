/*
 * Describes a team in an unranked match. It holds a required name, a team colour, whether it won
 * and its players, and links to the owning UnrankedMatch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using TalroDor.Web.Common.Attributes;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class UnrankedMatchTeam
    {
        #region Data Class Properties
        /// <summary>
        /// No constructor assigns this key, so a new team keeps Guid.Empty until Id is set.
        /// </summary>
        [Key]
        [ScaffoldColumn(false)]
        public Guid Id
        {
            get;
            set;
        }

        #endregion

        #region Data Class Relationship Properties
        [ForeignKey("UnrankedMatch")]
        public Guid UnrankedMatchId
        {
            get;
            set;
        }
        public virtual UnrankedMatch UnrankedMatch
        {
            get;
            set;
        }
        #endregion

        [RequiredLocalized]
        public string Name
        {
            get;
            set;
        }

        public TeamColor TeamColorId
        {
            get;
            set;
        }

        public bool Winner
        {
            get;
            set;
        }

        /// <summary>
        /// This is the inverse of UnrankedMatchPlayer.UnrankedMatchTeam. It is not initialized, so
        /// it is null until assigned or loaded.
        /// </summary>
        public virtual ICollection<UnrankedMatchPlayer> UnrankedMatchPlayers
        {
            get;
            set;
        }
    }
}
