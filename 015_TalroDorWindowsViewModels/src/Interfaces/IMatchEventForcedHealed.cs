/*
 * A match event that carries only the amount healed, with no shooter.
 */
namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchEventForcedHealed : IMatchEvent
    {
        #region Properties

        short AmountHealed { get; }

        #endregion Properties
    }
}
