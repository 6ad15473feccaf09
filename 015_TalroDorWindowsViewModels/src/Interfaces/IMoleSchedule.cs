/*
 * Hands out the next MatchDominatorMole, resets the schedule and deactivates all moles.
 */
namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMoleSchedule
    {
        #region Methods

        MatchDominatorMole NextDominationBox();

        void Reset();

        void DeactivateAllMoles();

        #endregion Methods
    }
}
