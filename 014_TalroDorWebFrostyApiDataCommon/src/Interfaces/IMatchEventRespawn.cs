/*
 * A respawn event that adds only the cause of the respawn.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IMatchEventRespawn : IMatchEvent
    {
        MatchEventRespawnCauseType CauseType { get; set; }
    }
}
