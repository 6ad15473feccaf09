/*
 * Bundles a player's global ranking with the player, the user and the id of the facility where the
 * player last played.
 */
using System;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class GlobalPlayerRankingWithLastPlayedFacility
    {
        public GlobalPlayerRanking GlobalPlayerRanking { get; set; }

        public Guid LastPlayedFacilityId { get; set; }

        public Player Player { get; set; }

        public User User { get; set; }
    }
}
