/*
 * Damage event with no shooter fields, recording the amount and whether it killed.
 */
namespace TalroDor.Common.Interfaces
{
    public interface IMatchEventForcedDamage : IMatchEvent
    {
        short AmountDamaged { get; }

        bool WasKilled { get; }
    }
}
