/*
 * A reservation tied to a host device address, team colour and user. It has calls to start, stop,
 * mark and clear syncing, to match a card id and to send preload information.
 */
using System.Windows.Media;

using PelbeNo.Common.Enums;

namespace TalroDor.Common.Interfaces
{
    public interface IReservation
    {
        string HostDeviceAddress { get; }

        TeamColor TeamColor { get; }

        string UserName { get; }

        void ClearSync();

        bool IsCardMatch(string cardId);

        void MarkSynced(string zigbeeAddress, Brush hostDeviceBrush, DeviceType deviceType, string deviceName);

        bool StartSyncing();

        void StopSyncing();

        void SendActivePreloadInformation(bool sendBeep);
    }
}
