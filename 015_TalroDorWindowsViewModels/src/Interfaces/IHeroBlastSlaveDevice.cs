/*
 * Exposes the HeroBlastDeviceMode values a device offers.
 */
using System.Collections.Generic;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IHeroBlastSlaveDevice
    {
        IEnumerable<HeroBlastDeviceMode> HeroBlastDeviceModes { get; }
    }
}
