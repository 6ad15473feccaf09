/*
 * A reservation for a user and host device. It checks a card id, starts and stops syncing, records
 * the synced device with its brush, type and name, and clears the sync.
 */
using System.Windows.Media;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IReservation
    {
        #region Properties

        string HostDeviceAddress { get; }

        string UserName { get; }

        #endregion Properties

        #region Methods

        bool IsCardMatch(string cardId);

        void ClearSync();

        void StopSyncing();

        void MarkSynced(string zigbeeAddress, Brush hostDeviceBrush, DeviceType deviceType, string deviceName);

        bool StartSyncing();

        #endregion Methods
    }
}
