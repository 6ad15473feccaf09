/*
 * Describes one unranked match at a facility. It holds when the match ran, its match type and game
 * mode, whether friendly fire was on, the facility computer it ran from if any, and its teams.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class UnrankedMatch
    {
        #region Data Class Properties
        /// <summary>
        /// No constructor assigns this key, so a new match keeps Guid.Empty until Id is set.
        /// </summary>
        [Key]
        [ScaffoldColumn(false)]
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// FacilityId and UnrankedSessionId carry no ForeignKey attribute or navigation property
        /// here.
        /// </summary>
        public Guid FacilityId
        {
            get;
            set;
        }


        /// <summary>
        /// Nullable, so a match need not be tied to a facility computer.
        /// </summary>
        [ForeignKey("FacilityComputer")]
        public Guid? FacilityComputerId
        {
            get;
            set;
        }
        public FacilityComputer FacilityComputer
        {
            get;
            set;
        }


        public Guid? UnrankedSessionId
        {
            get;
            set;
        }
        #endregion

        public DateTime StartDateTime
        {
            get;
            set;
        }

        public DateTime EndDateTime
        {
            get;
            set;
        }

        public bool FriendlyFire
        {
            get;
            set;
        }

        public MatchType Type
        {
            get;
            set;
        }

        public GameModeType GameModeType
        {
            get;
            set;
        }

        #region Data Class Relationship Properties
        /// <summary>
        /// This is the inverse of UnrankedMatchTeam.UnrankedMatch. It is not initialized, so it is
        /// null until assigned or loaded.
        /// </summary>
        public virtual ICollection<UnrankedMatchTeam> UnrankedMatchTeams
        {
            get;
            set;
        }
        #endregion
    }
}
