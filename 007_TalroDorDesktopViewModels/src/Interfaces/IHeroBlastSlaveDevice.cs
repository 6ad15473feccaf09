/*
 * Implemented by devices that list their EntityDeviceMode values through HeroBlastDeviceModes.
 */
using System.Collections.Generic;
using TalroDor.Desktop.ViewModels.Helpers;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IHeroBlastSlaveDevice
    {
        IEnumerable<EntityDeviceMode> HeroBlastDeviceModes { get; }
    }
}
