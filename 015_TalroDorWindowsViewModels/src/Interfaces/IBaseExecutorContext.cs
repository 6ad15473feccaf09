/*
 * Combines the device-announce, game-information and base contexts into one. It adds the full list
 * of loadable devices, a cancellation flag to poll, and the minimum and maximum refresh times as
 * shorts.
 */
using System.Collections.Generic;

using PelbeNo.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IBaseExecutorContext : IDeviceIdAnnounceServerFactoryContext, IGameInformationFactoryContext, ISuperBaseContext
    {
        #region Properties

        IEnumerable<ILoadableDevice> AllLoadableDevices { get; }

        bool CancellationPending { get; }

        #endregion Properties

        #region Methods

        short GetMaximumRefreshTime();

        short GetMinimumRefreshTime();

        #endregion Methods
    }
}
