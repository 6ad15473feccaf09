/*
 * Head-to-head kill count between two players within a session summary. Contains checks whether a
 * player took part, and Diff gives that player's kill margin.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class FacilitySessionSummaryPlayerMatchup
    {
        public FacilitySessionSummaryPlayerMatchup()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey("PlayerOne")]
        public int PlayerOneId { get; set; }
        public virtual Player PlayerOne { get; set; }

        [ForeignKey("PlayerTwo")]
        public int PlayerTwoId { get; set; }
        public virtual Player PlayerTwo { get; set; }

        [ForeignKey("FacilitySessionSummary")]
        public Guid FacilitySessionSummaryId { get; set; }
        public virtual FacilitySessionSummary FacilitySessionSummary { get; set; }

        public int PlayerOneKills { get; set; }
        public int PlayerTwoKills { get; set; }

        public bool Contains(int playerId)
        {
            return PlayerOneId == playerId || PlayerTwoId == playerId;
        }

        /// <summary>
        /// Any id that is not PlayerOneId falls to the second branch, including ids that are not in
        /// the matchup. Example: PlayerOne 5 kills and PlayerTwo 3 gives 2 for PlayerOne and -2 for
        /// PlayerTwo.
        /// </summary>
        public int Diff(int playerId)
        {
            return PlayerOneId == playerId
                ? PlayerOneKills - PlayerTwoKills
                : PlayerTwoKills - PlayerOneKills;
        }
    }
}
