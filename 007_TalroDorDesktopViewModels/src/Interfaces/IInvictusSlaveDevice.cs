/*
 * Implemented by devices that list their EntityDeviceMode values through InvictusDeviceModes.
 */
using System.Collections.Generic;
using TalroDor.Desktop.ViewModels.Helpers;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IInvictusSlaveDevice
    {
        IEnumerable<EntityDeviceMode> InvictusDeviceModes { get; }
    }
}
