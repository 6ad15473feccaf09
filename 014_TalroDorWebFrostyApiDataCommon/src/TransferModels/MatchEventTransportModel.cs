/*
 * Base for match events, linked to one match player by id and navigation and timed in seconds from
 * the start.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.TransferModels
{
    public class MatchEventTransportModel
    {
        public Guid Id { get; set; }
        public Guid MatchPlayerId { get; set; }
        public virtual MatchPlayerTransportModel MatchPlayer { get; set; }
        public int SecondsFromStart { get; set; }
    }
}
