/*
 * A match event that applies a set amount of damage and records whether it killed.
 */
namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchEventForcedDamage : IMatchEvent
    {
        #region Properties

        short AmountDamaged { get; }

        bool WasKilled { get; }

        #endregion Properties
    }
}
