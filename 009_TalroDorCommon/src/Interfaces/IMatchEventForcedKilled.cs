/*
 * Kill event with no shooter fields, recording health just before death.
 */
namespace TalroDor.Common.Interfaces
{
    public interface IMatchEventForcedKilled : IMatchEvent
    {
        short HealthBeforeDeath { get; }
    }
}
