/*
 * Base for match events: an event id, a match player, and seconds from the start.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IMatchEvent
    {
        Guid Id { get; }

        Guid MatchPlayerId { get; set; }

        int SecondsFromStart { get; set; }
    }
}
