/*
 * Handles a shooter's hit on a wireless target, given a match event, and returns a bool outcome.
 */
using TalroDor.Desktop.ViewModels.MatchEvents;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IMatchScoreWirelessTargetViewModel
    {
        bool WirelessTargetHit(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target, MatchEventBase matchEvent);
    }
}
