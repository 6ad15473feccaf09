/*
 * Declares no members beyond IMatchEvent; its type is the whole signal.
 */
namespace TalroDor.Common.Interfaces
{
    public interface IMatchEventStopped : IMatchEvent
    {
    }
}
