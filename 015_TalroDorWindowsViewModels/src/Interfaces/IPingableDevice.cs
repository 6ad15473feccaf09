/*
 * A device that can be sent a status request over its Zigbee address and then updated from the
 * ClientStatusResponse. It exposes a read-only connection status and a separate settable internal
 * one.
 */
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IPingableDevice
    {
        #region Properties

        DeviceConnectionStatus ConnectionStatus { get; }

        DeviceConnectionStatus InternalConnectionStatus { get; set; }

        string ZigbeeAddress { get; }

        #endregion

        #region Methods

        void SendStatusRequest();

        void UpdateVersion(ClientStatusResponse message);

        #endregion
    }
}
