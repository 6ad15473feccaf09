/*
 * Heal event with no shooter fields, recording only the amount healed.
 */
namespace TalroDor.Common.Interfaces
{
    public interface IMatchEventForcedHealed : IMatchEvent
    {
        short AmountHealed { get; }
    }
}
