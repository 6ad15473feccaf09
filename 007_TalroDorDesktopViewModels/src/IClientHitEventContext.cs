/*
 * Read-only context for a single hit event, giving its numeric details as shorts, the shooter host
 * device, the owning match page, and validity and infected-kill flags.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public interface IClientHitEventContext
    {
        short Damage { get; }
        DeviceType DeviceType { get; }
        short EventIndex { get; }
        DeviceHitLocation HitLocation { get; }
        bool IsInfectedKill { get; }
        bool IsValid { get; }
        MatchPageViewModel MatchPageViewModel { get; }
        short SecondsFromStart { get; }
        MatchHostDeviceViewModel ShooterHostDevice { get; }
    }
}
