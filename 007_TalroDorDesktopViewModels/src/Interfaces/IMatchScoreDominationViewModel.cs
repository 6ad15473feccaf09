/*
 * Starts a domination box for a shooter, given a match event, and reports the outcome as a bool.
 */
using TalroDor.Desktop.ViewModels.MatchEvents;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IMatchScoreDominationViewModel
    {
        bool StartDominationBox(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox , MatchEventBase matchEvent);
    }
}
