/*
 * Combines the announce-server, game-information and session-id contexts with all loadable
 * devices, a cancellation flag and minimum and maximum refresh times; ISuperBaseContext also comes
 * in through both parent interfaces.
 */
using System.Collections.Generic;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IBaseExecutorContext : IDeviceIdAnnounceServerFactoryContext, ISuperBaseContext, IGameInformationFactoryContext
    {
        IEnumerable<ILoadableDevice> AllLoadableDevices { get; }

        bool CancellationPending { get; }

        short GetMaximumRefreshTime();

        short GetMinimumRefreshTime();
    }
}
