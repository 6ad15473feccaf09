/*
 * Adds nothing to IMatchEvent, so handlers identify it by type only.
 */
namespace TalroDor.Common.Interfaces
{
    public interface IMatchEventRespawn : IMatchEvent
    {
    }
}
