/*
 * Implemented by devices that list their EntityDeviceMode values through ShotgunDeviceModes.
 */
using System.Collections.Generic;
using TalroDor.Desktop.ViewModels.Helpers;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IShotgunSlaveDevice
    {
        IEnumerable<EntityDeviceMode> ShotgunDeviceModes { get; }
    }
}
