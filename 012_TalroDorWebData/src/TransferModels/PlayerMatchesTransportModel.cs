/*
 * Row describing one match from a single player's view: match timing and mode, player count, the
 * player's match record, whether their team won, and the facility time zone id.
 */
using TalroDor.Web.Data.Models;
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class PlayerMatchesTransportModel
    {
        public Guid MatchId { get; set; }
        public long ActualDuration { get; set; }
        public GameModeType GameModeType { get; set; }
        public DateTime StartDateTime { get; set; }
        public Int32 TotalPlayersInMatch { get; set; }
        public String FacilityTimeZoneId { get; set; }
        public MatchPlayer MatchPlayer { get; set; }
        public Boolean MatchTeamWinner { get; set; }
        public String PlayerUserName { get; set; }
    }
}
