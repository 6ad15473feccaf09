/*
 * Adds no members to IMatchEvent; its type alone marks this event kind.
 */
namespace TalroDor.Common.Interfaces
{
    public interface IMatchEventForcedRespawn : IMatchEvent
    {
    }
}
