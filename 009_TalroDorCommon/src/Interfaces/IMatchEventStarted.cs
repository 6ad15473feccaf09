/*
 * An empty extension of IMatchEvent that is told apart by its type.
 */
namespace TalroDor.Common.Interfaces
{
    public interface IMatchEventStarted : IMatchEvent
    {
    }
}
