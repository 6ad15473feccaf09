/*
 * A match event that records a kill along with the health held before death.
 */
namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchEventForcedKilled : IMatchEvent
    {
        #region Properties

        short HealthBeforeDeath { get; }

        #endregion Properties
    }
}
