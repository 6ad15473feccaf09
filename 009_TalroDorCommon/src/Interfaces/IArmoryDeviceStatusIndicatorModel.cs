/*
 * Model for an armory device status indicator: device type, its display name and a ping command.
 */
using System.Windows.Input;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IArmoryDeviceStatusIndicatorModel
    {
        DeviceType DeviceType { get; }

        string DeviceTypeName { get; }

        ICommand PingCommand { get; }
    }
}
