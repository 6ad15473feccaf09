/*
 * Starts a domination box for a shooter from a match event and returns a bool.
 */
using TalroDor.Windows.ViewModels.MatchEvents;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchScoreDominationViewModel
    {
        bool StartDominationBox(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox, MatchEventBase matchEvent);
    }
}
