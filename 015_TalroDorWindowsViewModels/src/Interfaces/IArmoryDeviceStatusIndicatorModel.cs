/*
 * Exposes what a status indicator needs: the device type as a value and as a name, plus a ping
 * command to bind.
 */
using System.Windows.Input;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IArmoryDeviceStatusIndicatorModel
    {
        #region Properties

        DeviceType DeviceType { get; }

        string DeviceTypeName { get; }

        ICommand PingCommand { get; }

        #endregion Properties
    }
}
