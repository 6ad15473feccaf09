using System;

namespace TalroDor.Mobile.Common.Data
{
    /// <summary>
    /// A host device of the next mission as the phones' state holds it.
    /// </summary>
    public class MobileHostDevice
    {
        public MobileHostDevice() { }

        public MobileHostDevice(HostDeviceTransportModel hostDevice)
        {
            PlayerId = hostDevice.PlayerId;
            GameModeTeamId = hostDevice.GameModeTeamId;
            HostAddress = hostDevice.HostAddress;
            DeviceName = hostDevice.DeviceName;
        }

        public Guid PlayerId { get; set; }
        public Guid GameModeTeamId { get; set; }
        public string HostAddress { get; set; }
        public string DeviceName { get; set; }
    }
}
